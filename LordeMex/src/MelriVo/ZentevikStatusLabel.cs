using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MelriVo
{
  /// <summary>
  /// This is a Zentevik status label widget.
  /// This widget may:
  /// 1) display a group of unformatted bytes in ASCII, hexadecimal or decimal format, with a specified offset and conversion factor; and
  /// 2) display a simple string.
  /// </summary>
  [ComVisible(false)]
  public class ZentevikStatusLabel : ZentevikStatusBaseControl, IMelriVo
  {
    #region Fields

    // Tooltip to display when hovering over the control.
    private readonly ToolTip _toolTip = new ToolTip();

    // The border label.
    private readonly ZentevikBorderLabel _borderLabel = new ZentevikBorderLabel();

    // The value count.
    private int _count = 1;

    #endregion  // Fields

    #region Constructors

    /// <summary>
    /// Creates the status label and sets up its border label, context menu and tooltip.
    /// </summary>
    public ZentevikStatusLabel()
    {
      InitializeComponent();
      InitializeBorderLabel();
      InitContextMenu();
      UpdateToolTip();
      // The label only displays values, so writing is turned off from the start.
      writeCheckBox.Enabled = false;
      WriteEnabled = false;
    }

    #endregion  // Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the value in the number of bytes. This property gets or sets the value in bytes, while the
    /// Value property gets or sets the value as an entire block. Therefore, this NumberOfBytes property gets or sets
    /// the Value property in some number of byte chunks.
    /// </summary>
    public int NumberOfBytes
    {
      get
      {
        CheckDisposedStatus();
        // When the length does not divide evenly by the count, the whole length is returned, so
        // the group size then equals Value.Length rather than a truncated quotient.
        if (Value.Length % _count != 0)
        {
          return Value.Length;
        }
        // For example, an 8-byte value with Count 4 gives 2 bytes per value.
        return Value.Length / _count;
      }
      set
      {
        CheckDisposedStatus();
        // Setting the size replaces Value with a zero-filled array of that many bytes in total,
        // not per value, so the count is not applied here.
        Value = new byte[value];
      }
    }

    /// <summary>
    /// Gets or sets the number of values the bytes are divided into. Values below 1 are ignored.
    /// </summary>
    public int Count
    {
      get
      {
        CheckDisposedStatus();
        return _count;
      }
      set
      {
        CheckDisposedStatus();
        // Zero and negative counts are ignored so the division and modulo in NumberOfBytes never
        // divide by zero.
        if (value > 0)
        {
          _count = value;
        }
      }
    }

    /// <summary>
    /// Indicates that the widget can be written (true) or not (false).
    /// </summary>
    public override bool WriteEnabled
    {
      get
      {
        CheckDisposedStatus();
        return base.WriteEnabled;
      }
      set
      {
        CheckDisposedStatus();
        base.WriteEnabled = value;
      }
    }

    #endregion  // Properties

    #region Methods

    #region IMelriVo Methods

    /// <summary>
    /// This function checks if the text box input is correct for writing. There is no input text box for this control.
    /// </summary>
    /// <returns>A boolean to indicate that the values are correct to write (true) or not (false).</returns>
    public override bool IsValueCorrectToWrite()
    {
      CheckDisposedStatus();
      return true;
    }

    #pragma warning disable 1591
    /// <summary>
    /// This does nothing for this widget because there are no bytes to be written. A separate widget should write
    /// to this one.
    /// </summary>
    /// <returns>Always true.</returns>
    public override bool ValidateValues()
    {
      CheckDisposedStatus();
      return true;
    }
    #pragma warning restore

    #endregion  // IMelriVo Methods

    #region Overriden From Base Class

    /// <summary>
    /// This does all necessary clean up when this widget is disposed.
    /// </summary>
    /// <param name="disposing">This indicates if this widget is being disposed.</param>
    protected override void Dispose(bool disposing)
    {
      // The tooltip is a field and not a child control, so it must be disposed here.
      _toolTip.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// This updates the control's appearance that is required when the value is updated.
    /// </summary>
    protected override void UpdateControl()
    {
      // Each update step is passed through Threading.ExecuteAction with this control, so value
      // changes raised from other threads still update the UI.
      Threading.ExecuteAction(UpdateText, this);
      Threading.ExecuteAction(UpdateToolTip, this);
      Threading.ExecuteAction(SetControlState, this);
    }

    /// <summary>
    /// This handles any actions needed when this widget is resized.
    /// </summary>
    /// <param name="e">The event arguments.</param>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Keeps a 1-pixel margin on every side, matching the location set when the border label is
      // created.
      _borderLabel.Size = new Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);
      // Text is rebuilt on resize because line wrapping and the minimum height depend on the
      // current width.
      UpdateText();
    }

    #endregion  // Overriden From Base Class

    private void InitializeComponent()
    {
      SuspendLayout();
      AutoSize = true;
      MinimumSize = new Size(cdp.ltj(24), cdp.ltj(91));
      Name = cdm.ltg(33871);
      Size = new Size(cdp.ltj(636), cdp.ltj(91));
      ResumeLayout(false);
    }

    private void InitializeBorderLabel()
    {
      _borderLabel.Size = new Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);
      _borderLabel.Location = new Point(1, 1);
      _borderLabel.Label.TextAlign = (ContentAlignment)cdp.ltj(5);
      _borderLabel.Dock = (DockStyle)cdp.ltj(1);
      _borderLabel.AutoSize = true;
      layoutPanel.Controls.Add(_borderLabel, 2, 0);
      State = ControlState.Normal;
      Style = DisplayStyle.Ascii;
    }

    private void UpdateText()
    {
      StringBuilder stringBuilder = new StringBuilder();
      switch (Style)
      {
        case DisplayStyle.Ascii:
          stringBuilder.Append(Utilities.ToAsciiString(Value));
          break;
        case DisplayStyle.Dec:
          // Grouping is used only when the bytes split evenly into Count values; otherwise the
          // whole value is shown as a single number, e.g. 5 bytes with Count 2 falls back to one
          // converted decimal.
          if (_count > 1 && Value.Length % _count == 0 && Value.Length / _count == NumberOfBytes)
          {
            AppendValueGroups(stringBuilder, bytes => Utilities.ToDecimalString(bytes), cdm.ltg(33886));
          }
          else
          {
            stringBuilder.Append(GetConvertedDecimalText());
          }
          break;
        case DisplayStyle.Hex:
          if (_count > 1 && Value.Length % _count == 0 && Value.Length / _count == NumberOfBytes)
          {
            AppendValueGroups(stringBuilder, bytes => Utilities.ToHexString(bytes), cdm.ltg(33880));
          }
          else
          {
            stringBuilder.Append(Utilities.ToHexString(Value));
          }
          break;
        case DisplayStyle.Text:
          stringBuilder.Append(StatusText);
          break;
      }

      _borderLabel.Label.Text = stringBuilder.ToString();

      Size textSize = TextRenderer.MeasureText(stringBuilder.ToString(), Font);
      int width = textSize.Width;
      int height = textSize.Height;
      int lines = 0;
      if (width > _borderLabel.Label.Width)
      {
        // Estimates wrapped lines from the single-line width, e.g. 450 pixels of text in a
        // 200-pixel label gives 3 lines.
        lines = (int)Math.Ceiling((double)width / _borderLabel.Label.Width);
      }

      if (lines != 0)
      {
        // Each wrapped line adds its text height plus 2 pixels on top of the base height, so the
        // control grows to fit the wrapped text.
        MinimumSize = new Size(MinimumSize.Width, (height + 2) * lines + cdp.ltj(91));
      }
      else
      {
        MinimumSize = new Size(MinimumSize.Width, cdp.ltj(91));
      }
    }

    // Appends the value split into groups of NumberOfBytes, starting a new line whenever the next group would not fit.
    private void AppendValueGroups(StringBuilder text, Func<byte[], string> format, string separator)
    {
      StringBuilder line = new StringBuilder();
      for (int index = 0; index < Value.Length; index += NumberOfBytes)
      {
        byte[] group = new byte[NumberOfBytes];
        // The copy assumes Value.Length is a whole multiple of NumberOfBytes; callers only use
        // this path when Value.Length divides evenly by the count, so the last group never runs
        // past the end of Value.
        Array.Copy(Value, index, group, 0, NumberOfBytes);
        string candidate = line.ToString() + format(group);
        Size candidateSize = TextRenderer.MeasureText(candidate, Font);
        // The candidate is measured against the control width, not the label width, to decide
        // whether the group still fits on the current line.
        if (candidateSize.Width <= Width)
        {
          line.Append(format(group));
        }
        else
        {
          text.Append(line);
          text.Append(Environment.NewLine);
          // The new line starts with the group that did not fit, so no group is ever dropped or
          // split across lines.
          line = new StringBuilder(format(group));
        }

        // A separator is added after every group except the last one.
        if (index + NumberOfBytes != Value.Length)
        {
          line.Append(separator);
        }
      }
      text.Append(line);
    }

    // Converts the whole value to a decimal number, applies the offset and factor and rounds to the factor's decimals.
    private string GetConvertedDecimalText()
    {
      // Offset is applied before the factor, so the result is (raw + offset) * factor.
      int rawValue = Utilities.ToDecimal(Value);
      double value = rawValue + ConversionOffset;
      value *= ConversionFactor;
      double factor = ConversionFactor;
      // Counts the factor's decimal digits from its invariant-culture text, so rounding matches
      // the factor's precision, e.g. a factor of 0.25 rounds to two places.
      string[] factorParts = factor.ToString(CultureInfo.InvariantCulture).Split((char)cdp.ltj(63));
      if (factorParts.Length == 2)
      {
        int decimalPlaces = factorParts[1].Length;
        // Caps the decimal places passed to Math.Round.
        decimalPlaces = Math.Min(cdp.ltj(66), decimalPlaces);
        // A factor with no fractional part leaves the value unrounded.
        value = Math.Round(value, decimalPlaces);
      }
      return value.ToString(CultureInfo.InvariantCulture);
    }

    private void UpdateToolTip()
    {
      _toolTip.RemoveAll();
      // The tooltip is shown only for a single value; grouped values get no tooltip, and RemoveAll
      // clears any earlier one.
      if (_count == 1)
      {
        _toolTip.SetToolTip(_borderLabel.Label, string.Format(cdm.ltg(33860), Utilities.ToHexString(Value), Utilities.ToDecimalString(Value)));
      }
    }

    private void SetControlState()
    {
      switch (State)
      {
        case ControlState.Normal:
          _borderLabel.WidgetStatus = BorderStatus.Normal;
          return;
        case ControlState.Busy:
          _borderLabel.WidgetStatus = BorderStatus.Busy;
          return;
        case ControlState.Error:
          _borderLabel.WidgetStatus = BorderStatus.Error;
          return;
        case ControlState.Warning:
          _borderLabel.WidgetStatus = BorderStatus.Warning;
          return;
      }
    }

    #endregion  // Methods
  }
}
