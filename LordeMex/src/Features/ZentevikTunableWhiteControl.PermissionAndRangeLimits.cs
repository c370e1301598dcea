/*
 * Wraps the control's sliders and status decorator in public properties that callers use to set
 * permission state, the time-offset message, and the minimum and maximum of each range. Every
 * accessor first calls EnsureNotDisposed. Getters read the child control directly on the calling
 * thread. Setters never assign directly: they hand a lambda to Threading.ExecuteAction together
 * with a control.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
  public partial class ZentevikTunableWhiteControl : UserControl
  {
    public string TcOffsetMessage
    {
      get
      {
        EnsureNotDisposed();
        return _decoratorTcOffset.StatusMessage;
      }
      set
      {
        EnsureNotDisposed();
        // The value is captured by the lambda, so the decorator gets exactly what was passed even
        // if the assignment runs later.
        Threading.ExecuteAction(() => _decoratorTcOffset.StatusMessage = value, this);
      }
    }

    public bool ConfiguringAllowed
    {
      get
      {
        EnsureNotDisposed();
        return _configuringAllowed;
      }
      set
      {
        EnsureNotDisposed();
        // The field is written before the deferred UI update, so the getter returns the new value
        // right away even if the visibility change has not run yet.
        _configuringAllowed = value;
        Threading.ExecuteAction(() =>
                           {
                             // The two visibilities are always set in opposite directions, so only
                             // one of them is shown at a time.
                             tlpConfigurationAllowed.Visible = value;
                             lblConfiguringNotAllowed.Visible = !value;
                           }, this);
      }
    }

    public int PowerOnTcMin
    {
      get
      {
        EnsureNotDisposed();
        // Unlike the setter, this reads the slider without going through Threading.ExecuteAction.
        return slPowerOnTc.Minimum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slPowerOnTc.Minimum = value, this);
      }
    }

    public int PowerOnTcMax
    {
      get
      {
        EnsureNotDisposed();
        return slPowerOnTc.Maximum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slPowerOnTc.Maximum = value, this);
      }
    }

    public int TcCoolestMin
    {
      get
      {
        EnsureNotDisposed();
        return slTcCoolest.Minimum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slTcCoolest.Minimum = value, this);
      }
    }

    public int TcCoolestMax
    {
      get
      {
        EnsureNotDisposed();
        return slTcCoolest.Maximum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slTcCoolest.Maximum = value, this);
      }
    }

    public int TcWarmestMin
    {
      get
      {
        EnsureNotDisposed();
        return slTcWarmest.Minimum;
      }
      set
      {
        EnsureNotDisposed();
        // This setter and TcWarmestMax pass the slider itself to ExecuteAction, where the other
        // setters pass this control.
        Threading.ExecuteAction(() => slTcWarmest.Minimum = value, slTcWarmest);
      }
    }

    public int TcWarmestMax
    {
      get
      {
        EnsureNotDisposed();
        return slTcWarmest.Maximum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slTcWarmest.Maximum = value, slTcWarmest);
      }
    }

    public int SystemFailureTcMin
    {
      get
      {
        EnsureNotDisposed();
        return slSystemFailureTc.Minimum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slSystemFailureTc.Minimum = value, this);
      }
    }

    public int SystemFailureTcMax
    {
      get
      {
        EnsureNotDisposed();
        return slSystemFailureTc.Maximum;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => slSystemFailureTc.Maximum = value, this);
      }
    }

    public int CoolLanralinLedMin
    {
      get
      {
        EnsureNotDisposed();
        return slCoolLedLanralin.Minimum;
      }
      set
      {
        EnsureNotDisposed();
        // Only the minimum of this slider is exposed here.
        Threading.ExecuteAction(() => slCoolLedLanralin.Minimum = value, this);
      }
    }
  }
}
