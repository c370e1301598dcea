/*
 * Shows a status message as a tooltip on a control, on all of its nested child controls, and
 * optionally on extra controls such as labels beside it. Setting the message stores it and hands
 * the tooltip update to Threading.ExecuteActionAsync together with the control. Clicking the
 * control resets the tooltip and applies the message again. Dispose unhooks the click handler and
 * releases the tooltip, after which reading or setting the message throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex
{
  [ComVisible(false)]
  public partial class ZentevikStatusDecorator : IDisposable
  {
    private readonly Control _control;
    private string _statusMessage;
    private bool _disposed;
    private readonly ToolTip _toolTip = new ToolTip();
    /// <summary>
    /// Empty by default, so the loop over other controls does nothing when the single-control
    /// constructor is used.
    /// </summary>
    private readonly Control[] _otherControls = new Control[0];

    public ZentevikStatusDecorator(Control userControl)
    {
      _control = userControl;

      _control.Click += OnControlClick;
    }

    /// <summary>
    /// The status message is shown on the other controls (labels beside the control) as well.
    /// </summary>
    public ZentevikStatusDecorator(Control userControl, params Control[] otherControls) : this(userControl)
    {
      _otherControls = otherControls;
    }

    // What the status setters of ZentevikDali102MCControl give the decorator besides its message.
    public System.Drawing.Image StatusImage { get; set; }

    public bool Visible { get; set; }

    public ImagePosition StatusImagePosition { get; set; }

    public bool ShowMessage { get; set; }

    public string StatusMessage
    {
      get
      {
        EnsureNotDisposed();
        return _statusMessage;
      }
      set
      {
        EnsureNotDisposed();

        _statusMessage = value;

        Threading.ExecuteActionAsync(SetTooltipMessage, _control);
      }
    }

    public void Dispose()
    {
      _control.Click -= OnControlClick;

      _toolTip.Dispose();

      _disposed = true;
    }

    private void EnsureNotDisposed()
    {
      if (_disposed)
      {
        throw new ObjectDisposedException(GetType().Name);
      }
    }

    private void SetTooltipMessage()
    {
      // An empty or whitespace message clears every tooltip this ToolTip holds, so the control,
      // its children and the extra controls all lose their text at once.
      if (string.IsNullOrWhiteSpace(_statusMessage))
      {
        _toolTip.RemoveAll();

        return;
      }

      SetTooltipMessage(_control);
      foreach (Control otherControl in _otherControls)
      {
        SetTooltipMessage(otherControl);
      }
    }

    private void OnControlClick(object sender, EventArgs eventArgs)
    {
      // Switching Active off and back on resets the tooltip before the current message is set
      // again.
      _toolTip.Active = false;
      _toolTip.Active = true;

      SetTooltipMessage();
    }

    private void SetTooltipMessage(Control control)
    {
      _toolTip.SetToolTip(control, _statusMessage);
      // Recursing through the whole child tree lets nested controls, such as a label inside a
      // panel, show the same text as their parent.
      foreach (Control childControl in control.Controls)
      {
        SetTooltipMessage(childControl);
      }
    }
  }
}
