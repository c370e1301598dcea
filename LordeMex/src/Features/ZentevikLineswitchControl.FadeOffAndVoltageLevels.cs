using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
  /// <summary>
  /// ZentevikLineswitch-Widget to modify ZentevikLineswitch-Settings 
  /// for LED-Systems
  /// </summary>
  public partial class ZentevikLineswitchControl : UserControl
  {
    /// <summary>
    /// Minimum of FadeOffTime-Value
    /// </summary>
    public int MinFadeOffTime
    {
      get
      {
        // Every accessor checks for disposal before it touches a control or decorator.
        CheckDisposed();
        return zentevikSliderFadeOffTime.Minimum;
      }
      set
      {
        CheckDisposed();
        // Slider bounds are control state, so they are changed on the interface thread via
        // Threading.ExecuteAction.
        Threading.ExecuteAction(() => zentevikSliderFadeOffTime.Minimum = value, this);
      }
    }

    /// <summary>
    /// Maximum of FadeOffTime-Value
    /// </summary>
    public int MaxFadeOffTime
    {
      get
      {
        CheckDisposed();
        return zentevikSliderFadeOffTime.Maximum;
      }
      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => zentevikSliderFadeOffTime.Maximum = value, this);
      }
    }

    /// <summary>
    /// <see cref="ZentevikSlider.WidgetStatus"/>
    /// </summary>
    public BorderStatus FadeOffTimeStatus
    {
      get
      {
        CheckDisposed();
        return zentevikSliderFadeOffTime.WidgetStatus;
      }
      set
      {
        CheckDisposed();
        // Setting the status does not trigger UpdateControls; only value changes do.
        Threading.ExecuteAction(() => zentevikSliderFadeOffTime.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// <see cref="ZentevikStatusDecorator.StatusMessage"/>
    /// </summary>
    public string FadeOffTimeStatusMessage
    {
      get
      {
        CheckDisposed();
        return _fadeOffTimeDecorator.StatusMessage;
      }
      set
      {
        CheckDisposed();
        // The message is kept by the decorator, while the status itself lives on the slider.
        Threading.ExecuteAction(() => _fadeOffTimeDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// <see cref="_minDimLevel"/>
    /// </summary>
    public int MinDimLevel
    {
      get
      {
        CheckDisposed();
        return _minDimLevel;
      }

      set
      {
        CheckDisposed();
        // Only a changed level is stored and revalidated; setting the same level again does
        // nothing.
        if (value != _minDimLevel)
        {
          // The field is written on the calling thread before validation is queued, so
          // UpdateControls sees the new level.
          _minDimLevel = value;
          Threading.ExecuteAction(UpdateControls, this);
        }
      }
    }

    /// <summary>
    /// HighVoltageLevel-Value
    /// </summary>
    public int HighVoltageLevel
    {
      get
      {
        CheckDisposed();
        return highVoltageLevel.Value;
      }
      set
      {
        CheckDisposed();
        // An equal value skips both the assignment and the revalidation.
        if (value != highVoltageLevel.Value)
        {
          // The value is assigned before UpdateControls is queued, so validation runs against the
          // new voltage level.
          Threading.ExecuteAction(() => highVoltageLevel.Value = value, this);
          Threading.ExecuteAction(UpdateControls, this);
        }
      }
    }

    /// <summary>
    /// <see cref="ZentevikSlider.WidgetStatus"/>
    /// </summary>
    public BorderStatus HighVoltageLevelStatus
    {
      get
      {
        CheckDisposed();
        return highVoltageLevel.WidgetStatus;
      }
      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => highVoltageLevel.WidgetStatus = value, this);
      }
    }


    /// <summary>
    /// <see cref="ZentevikStatusDecorator.StatusMessage"/>
    /// </summary>
    public string HighVoltageLevelStatusMessage
    {
      get
      {
        CheckDisposed();
        return _highVoltageLevelDecorator.StatusMessage;
      }
      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _highVoltageLevelDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// LowVoltageLevel-Value
    /// </summary>
    public int LowVoltageLevel
    {
      get
      {
        CheckDisposed();
        return lowVoltageLevel.Value;
      }
      set
      {
        CheckDisposed();
        if (value != lowVoltageLevel.Value)
        {
          // This follows the same order as HighVoltageLevel: assign first, then revalidate.
          Threading.ExecuteAction(() => lowVoltageLevel.Value = value, this);
          Threading.ExecuteAction(UpdateControls, this);
        }
      }
    }

    /// <summary>
    /// <see cref="ZentevikSlider.WidgetStatus"/>
    /// </summary>
    public BorderStatus LowVoltageLevelStatus
    {
      get
      {
        CheckDisposed();
        return lowVoltageLevel.WidgetStatus;
      }
      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => lowVoltageLevel.WidgetStatus = value, this);
      }
    }


    /// <summary>
    /// <see cref="ZentevikStatusDecorator.StatusMessage"/>
    /// </summary>
    public string LowVoltageLevelStatusMessage
    {
      get
      {
        CheckDisposed();
        return _lowVoltageLevelDecorator.StatusMessage;
      }
      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _lowVoltageLevelDecorator.StatusMessage = value, this);
      }
    }
  }
}
