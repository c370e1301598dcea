/*
 * Wraps two sliders and a checkbox in a user control for setting maximum working hours, an initial
 * power level and whether the feature is enabled. Property setters hand their writes to
 * Threading.ExecuteAction with this control, while getters read the child controls directly. The
 * flag properties feed HandleProperties, which enables or disables the child controls and
 * collapses the checkbox row. Child change notifications are forwarded as the three public events,
 * but only while _fireEvents is true; it starts false, so nothing is raised until ResumeEvents is
 * called.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
  /// <summary>
  /// Provides a User Control for configuring the CLO Lite feature.
  /// </summary>
  [ComVisible(false)]
  public partial class ZentevikCloLiteControl : UserControl
  {
    #region Field Declarations

    private const    int  ENDTIME_MINIMUM = 0;

    private const    int  ENDTIME_MAXIMUM = 120;

    private const    string  ENDTIME_UNIT = "h";

    private const    int  STARTPOWERLEVEL_MINIMUM = 1;

    private const    int  STARTPOWERLEVEL_MAXIMUM = 100;

    private const    string  STARTPOWERLEVEL_UNIT = "%";

    /// <summary>
    /// Shows status messages for the working-hours slider; created in the constructor and disposed
    /// in Dispose.
    /// </summary>
    private readonly ZentevikStatusDecorator _endTimeValueStatusDecorator;

    private readonly ZentevikStatusDecorator _startPowerLevelValueStatusDecorator;

    private bool _showEnabled;
    
    private bool _enablingAllowed;

    private bool _configuringAllowed;
    
    /// <summary>
    /// Never set in the constructor, so it starts false and events stay suppressed until
    /// ResumeEvents runs.
    /// </summary>
    private bool _fireEvents;

    #endregion

    #region Events

    public event EventHandler EndTimeValueChanged;

    public event EventHandler StartPowerLevelValueChanged;

    public event EventHandler FeatureEnabledChanged;

    #endregion

    #region [Not-browsable] Properties

    /// <summary>
    /// Gets or sets a value indicating whether enabling the feature is allowed.
    /// </summary>
    [Description("Enabling allowed")]
    [Category("Behavior")]
    [DefaultValue(true)]
    public bool EnablingAllowed
    {
      get
      {
        VerifyDisposed();
        return _enablingAllowed;
      }

      set
      {
        VerifyDisposed();
        // HandleProperties runs only on a real change, so assigning the current value does
        // nothing.
        if (_enablingAllowed != value)
        {
          _enablingAllowed = value;
          Threading.ExecuteAction(HandleProperties, this);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether configuring the feature is allowed.
    /// </summary>
    [Description("Configuring allowed")]
    [Category("Behavior")]
    [DefaultValue(true)]
    public bool ConfiguringAllowed
    {
      get
      {
        VerifyDisposed();
        return _configuringAllowed;
      }

      set
      {
        VerifyDisposed();
        if (_configuringAllowed != value)
        {
          _configuringAllowed = value;
          Threading.ExecuteAction(HandleProperties, this);
        }
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the maximum working hours.
    /// </summary>
    public int MaximumWorkingHours
    {
      get
      {
        VerifyDisposed();
        // The slider stores steps, not hours: with the factor of 5 set in the constructor, a
        // slider value of 4 reads back as 20.
        return maximumWorkingHoursSlider.Value * maximumWorkingHoursSlider.MultiplyFactor;
      }

      set
      {
        VerifyDisposed();
        // Integer division turns hours into slider steps, so setting 22 stores 22 / 5 = 4 and
        // reads back as 20.
        Threading.ExecuteAction(() => maximumWorkingHoursSlider.Value = value / maximumWorkingHoursSlider.MultiplyFactor, this);
      }
    }

    public BorderStatus MaximumWorkingHoursStatus
    {
      get
      {
        VerifyDisposed();
        return maximumWorkingHoursSlider.WidgetStatus;
      }

      set
      {
        VerifyDisposed();
        // The border status lives on the slider itself, while the message text lives on the
        // separate decorator.
        Threading.ExecuteAction(() => maximumWorkingHoursSlider.WidgetStatus = value, this);
      }
    }

    public string MaximumWorkingHoursStatusMessage
    {
      get
      {
        VerifyDisposed();
        return _endTimeValueStatusDecorator.StatusMessage;
      }

      set
      {
        VerifyDisposed();
        Threading.ExecuteAction(() => _endTimeValueStatusDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets the initial power level.
    /// </summary>
    public int InitialPowerLevel
    {
      get
      {
        VerifyDisposed();
        // Unlike MaximumWorkingHours, no factor is applied; the slider value is the percentage.
        return initialPowerLevelSlider.Value;
      }

      set
      {
        VerifyDisposed();
        Threading.ExecuteAction(() => initialPowerLevelSlider.Value = value, this);
      }
    }

    public BorderStatus InitialPowerLevelStatus
    {
      get
      {
        VerifyDisposed();
        return initialPowerLevelSlider.WidgetStatus;
      }

      set
      {
        VerifyDisposed();
        Threading.ExecuteAction(() => initialPowerLevelSlider.WidgetStatus = value, this);
      }
    }

    public string InitialPowerLevelStatusMessage
    {
      get
      {
        VerifyDisposed();
        return _startPowerLevelValueStatusDecorator.StatusMessage;
      }

      set
      {
        VerifyDisposed();
        Threading.ExecuteAction(() => _startPowerLevelValueStatusDecorator.StatusMessage = value, this);
      }
    }

    #endregion

    #region [Browsable] Properties

    /// <summary>
    /// Gets or sets a value indicating whether to display the enabled state.
    /// </summary>
    [Description("Show enabled")]
    [Category("Behavior")]
    [DefaultValue(true)]
    public bool ShowEnabled
    {
      get
      {
        VerifyDisposed();
        return _showEnabled;
      }

      set
      {
        VerifyDisposed();
        if (_showEnabled != value)
        {
          _showEnabled = value;
          Threading.ExecuteAction(HandleProperties, this);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the feature is enabled.
    /// </summary>
    public bool FeatureEnabled
    {
      get
      {
        VerifyDisposed();
        return enabledCheckBox.Checked;
      }

      set
      {
        VerifyDisposed();
        // The checkbox is updated first so that HandleProperties runs after the new checked state
        // is in place. Unlike the other flag setters, both actions run even when the value is
        // unchanged.
        Threading.ExecuteAction(() => enabledCheckBox.Checked = value, this);
        // The checkbox's own change handler raises FeatureEnabledChanged only if events are
        // currently resumed.
        Threading.ExecuteAction(HandleProperties, this);
      }
    }

    #endregion

    #region [Not-browsable] Methods

    /// <summary>
    /// Suspends events.
    /// </summary>
    public void SuspendEvents()
    {
      VerifyDisposed();
      // Slider and checkbox changes made while this is false are dropped, not queued, so no event
      // arrives for them after ResumeEvents.
      _fireEvents = false;
    }

    /// <summary>
    /// Resumes events.
    /// </summary>
    public void ResumeEvents()
    {
      VerifyDisposed();
      _fireEvents = true;
    }

    #endregion

    #region Public Override Methods

    /// <summary>
    /// Disposes resources held by the view.
    /// </summary>
    /// <param name="disposing"><b>True</b>, if the method is called from a Dispose method; otherwise <b>false</b>.</param>
    protected override void Dispose(bool disposing)
    {
      // The decorators are disposed before the base control releases its children, whatever the
      // value of disposing.
      _endTimeValueStatusDecorator.Dispose();
      _startPowerLevelValueStatusDecorator.Dispose();
      base.Dispose(disposing);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ZentevikCloLiteControl"/> class.
    /// </summary>
    public ZentevikCloLiteControl()
    {
      // These defaults match the DefaultValue attributes on the properties; they are set before
      // InitializeComponents so the designer code sees them.
      _showEnabled = true;
      _enablingAllowed = true;
      _configuringAllowed = true;
      
      // Must come first: the slider and checkbox fields are null until InitializeComponents
      // creates them.
      this.InitializeComponents();

      this.maximumWorkingHoursSlider.Maximum = ENDTIME_MAXIMUM;
      this.maximumWorkingHoursSlider.Minimum = ENDTIME_MINIMUM;
      this._endTimeValueStatusDecorator = new ZentevikStatusDecorator(this.maximumWorkingHoursSlider);

      this.initialPowerLevelSlider.Maximum = STARTPOWERLEVEL_MAXIMUM;
      this.initialPowerLevelSlider.Minimum = STARTPOWERLEVEL_MINIMUM;
      
      // The factor of 5 is what MaximumWorkingHours multiplies and divides by.
      this.maximumWorkingHoursSlider.MultiplyFactor = 5;
      this.maximumWorkingHoursSlider.Unit = ENDTIME_UNIT;
      this._startPowerLevelValueStatusDecorator = new ZentevikStatusDecorator(this.initialPowerLevelSlider);
      this.initialPowerLevelSlider.Unit = STARTPOWERLEVEL_UNIT;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Verifies if object is disposed.
    /// </summary>
    /// <exception cref="ObjectDisposedException">Object is disposed.</exception>
    private void VerifyDisposed()
    {
      // Every public member calls this first, so any access after disposal throws
      // ObjectDisposedException carrying the type name.
      if (this.IsDisposed)
      {
        throw new ObjectDisposedException(this.GetType().Name);
      }
    }

    private void HandleEndLabelChangedEvent(object sender, EventArgs e)
    {
      // Wired to maximumWorkingHoursSlider.ValueChangedEvent in InitializeComponents.
      RaiseEndHoursValueChangedEvent();
    }

    private void HandleStartPowerLabelChangedEvent(object sender, EventArgs e)
    {
      // Wired to initialPowerLevelSlider.ValueChangedEvent in InitializeComponents.
      RaiseStartPowerLevelValueChangedEvent();
    }

    private void HandleEnabledCheckboxCheckChangedEvent(object sender, EventArgs e)
    {
      // Wired to enabledCheckBox.CheckChangedEvent in InitializeComponents.
      RaiseEnabledChangedEvent();
    }

    /// <summary>
    /// Handles the properties.
    /// </summary>
    private void HandleProperties()
    {
      // EnablingAllowed gates only the checkbox, while ConfiguringAllowed gates both sliders, so
      // the feature can be toggled while its values stay locked.
      this.enabledCheckBox.Enabled       = this.EnablingAllowed;
      this.maximumWorkingHoursSlider.Enabled = this.ConfiguringAllowed;
      this.initialPowerLevelSlider.Enabled    = this.ConfiguringAllowed;

      // Row 2 holds the enabled checkbox; collapsing it to zero height hides that row while
      // ShowEnabled is false.
      this.tableLayoutPanel1.RowStyles[2].Height = this.ShowEnabled ? 16 : 0;
    }

    #endregion

    #region Private Event Methods

    private void RaiseEndHoursValueChangedEvent()
    {
      // The null check covers the case where no subscriber is attached; the sender is this
      // control, not the slider.
      if (this._fireEvents && (this.EndTimeValueChanged != null))
      {
        this.EndTimeValueChanged.Invoke(this, new EventArgs());
      }
    }

    private void RaiseStartPowerLevelValueChangedEvent()
    {
      // Same suppression rule as the working-hours event; the sender is this control.
      if (this._fireEvents && (this.StartPowerLevelValueChanged != null))
      {
        this.StartPowerLevelValueChanged.Invoke(this, new EventArgs());
      }
    }

    private void RaiseEnabledChangedEvent()
    {
      // Also fires when FeatureEnabled is set from code, provided events are resumed.
      if (this._fireEvents && (this.FeatureEnabledChanged != null))
      {
        this.FeatureEnabledChanged.Invoke(this, new EventArgs());
      }
    }

    #endregion
  }
}
