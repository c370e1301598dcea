/*
 * Presents an emergency-settings panel made of two check boxes and a level slider, and exposes
 * their values, bounds and border statuses as properties that host code reads and writes. Setters
 * on widget-backed properties pass their assignment to Utility.Threading.ExecuteAction with this
 * control. Flag properties such as ShowEnabled or ConfiguringAllowed store a field and then
 * refresh visibility or enabling. Widget changes come back through handlers wired in
 * InitializeComponent: the enabled check box raises FeatureEnabledChanged, and the dimming check
 * box and slider raise ValuesChanged, with the slider and enabled box also refreshing the slider's
 * unit text. Every public accessor first checks that the control is not disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation;
using Utility;
using FeatureGenerics;

namespace LordeMex.Features
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class ZentevikEmergencyControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Raised after the emergency-enabled check box changes, once the slider unit text has been
    /// refreshed.
    /// </summary>
    public event EventHandler FeatureEnabledChanged;
    /// <summary>
    /// Raised after the slider value or the dimming check box changes; like FeatureEnabledChanged,
    /// it carries only a plain EventArgs.
    /// </summary>
    public event EventHandler ValuesChanged;

    public int EmergencyLevel
    {
      get
      {
        CheckDisposed();
        return slideEmergencyLevel.Value;
      }
      set
      {
        CheckDisposed();
        // The assignment is wrapped in a delegate for Utility.Threading.ExecuteAction rather than
        // written directly; every widget-backed setter below follows the same pattern.
        Utility.Threading.ExecuteAction(delegate { slideEmergencyLevel.Value = value; }, this);
      }
    }

    public LevelUnit EmergencyLevelUnit
    {
      get
      {
        CheckDisposed();
        return _emergencyLevelUnit;
      }
      set
      {
        CheckDisposed();
        // Equal values are skipped so the unit text is not rebuilt needlessly; a new unit takes
        // effect at once because UpdateLevelLabels chooses its unit string from this property.
        if (_emergencyLevelUnit != value)
        {
          _emergencyLevelUnit = value;
          UpdateLevelLabels();
        }
      }
    }

    public BorderStatus EmergencyLevelStatus
    {
      get
      {
        CheckDisposed();
        return slideEmergencyLevel.WidgetStatus;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { slideEmergencyLevel.WidgetStatus = value; }, this);
      }
    }

    /// <summary>
    /// The message is held by the decorator wrapping the slider, not by the slider itself.
    /// </summary>
    public string EmergencyLevelStatusMessage
    {
      get
      {
        CheckDisposed();
        return _emergencyLevelDecorator.StatusMessage;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { _emergencyLevelDecorator.StatusMessage = value; }, this);
      }
    }

    /// <summary>
    /// Changing a bound does not call UpdateLevelLabels here, so the clamp used there reads
    /// whatever Minimum and Maximum the slider holds at its next refresh.
    /// </summary>
    public int EmergencyLevelMin
    {
      get
      {
        CheckDisposed();
        return slideEmergencyLevel.Minimum;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { slideEmergencyLevel.Minimum = value; }, this);
      }
    }

    public int EmergencyLevelMax
    {
      get
      {
        CheckDisposed();
        return slideEmergencyLevel.Maximum;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { slideEmergencyLevel.Maximum = value; }, this);
      }
    }

    public bool EmergencyEnabled
    {
      get
      {
        CheckDisposed();
        return chkEmergencyEnabled.Checked;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { chkEmergencyEnabled.Checked = value; }, this);
      }
    }

    public bool EmergencyDimmingEnabled
    {
      get
      {
        CheckDisposed();
        return chkDimmingAllowed.Checked;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { chkDimmingAllowed.Checked = value; }, this);
      }
    }

    public BorderStatus EmergencyDimmingEnabledStatus
    {
      get
      {
        CheckDisposed();
        return chkDimmingAllowed.WidgetStatus;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { chkDimmingAllowed.WidgetStatus = value; }, this);
      }
    }

    public string EmergencyDimmingEnabledStatusMessage
    {
      get
      {
        CheckDisposed();
        return _allowDimmingDecorator.StatusMessage;
      }
      set
      {
        CheckDisposed();
        Utility.Threading.ExecuteAction(delegate { _allowDimmingDecorator.StatusMessage = value; }, this);
      }
    }

    public bool ShowEmergencyDimming
    {
      get
      {
        CheckDisposed();
        return _showEmergencyDimming;
      }
      set
      {
        CheckDisposed();
        if (_showEmergencyDimming != value)
        {
          _showEmergencyDimming = value;
          UpdateVisibilities();
        }
      }
    }

    public bool ShowEnabled
    {
      get
      {
        CheckDisposed();
        return _showEnabled;
      }

      set
      {
        CheckDisposed();
        if (_showEnabled != value)
        {
          _showEnabled = value;
          UpdateVisibilities();
        }
      }
    }

    /// <summary>
    /// Governs the dimming check box and the slider together; the enabled check box follows
    /// EnablingAllowed instead.
    /// </summary>
    public bool ConfiguringAllowed
    {
      get
      {
        CheckDisposed();
        return _configuringAllowed;
      }
      set
      {
        CheckDisposed();
        if (_configuringAllowed != value)
        {
          _configuringAllowed = value;
          Utility.Threading.ExecuteAction(UpdateEnabling, this);
        }
      }
    }

    public bool EnablingAllowed
    {
      get
      {
        CheckDisposed();
        return _enablingAllowed;
      }
      set
      {
        CheckDisposed();
        if (_enablingAllowed != value)
        {
          _enablingAllowed = value;
          Utility.Threading.ExecuteAction(UpdateEnabling, this);
        }
      }
    }

    /// <summary>
    /// The two decorators are disposed before base.Dispose tears down the child controls they wrap.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      _allowDimmingDecorator.Dispose();
      _emergencyLevelDecorator.Dispose();
      base.Dispose( disposing );
    }

    private void CheckDisposed()
    {
      // Uses the runtime type name, so a subclass reports its own name in the exception.
      if (IsDisposed)
        throw new ObjectDisposedException(GetType().Name);
    }

    private void UpdateEnabling()
    {
      chkEmergencyEnabled.Enabled = _enablingAllowed;
      chkDimmingAllowed.Enabled   = _configuringAllowed;
      slideEmergencyLevel.Enabled = _configuringAllowed;
    }

    private void OnZentevikCheckBoxFeatureEnabledChange(object sender, EventArgs e)
    {
      UpdateLevelLabels();
      OnFeatureEnabledChanged();
    }

    private void OnZentevikCheckBoxValuesChange(object sender, EventArgs e)
    {
      OnValuesChanged();
    }

    private void OnFeatureEnabledChanged()
    {
      // Copying the delegate to a local means a handler removed between the null check and the
      // call cannot cause a null invocation.
      EventHandler copy = FeatureEnabledChanged;
      if (copy != null)
        copy(this, new EventArgs());
    }

    private void OnValuesChanged()
    {
      EventHandler copy = ValuesChanged;
      if (copy != null)
        copy(this, new EventArgs());
    }

    private void OnZentevikSliderValuesChange(object sender, EventArgs e)
    {
      UpdateLevelLabels();
      OnValuesChanged();
    }

    private void UpdateLevelLabels()
    {
      // For arc power the value is clamped into [Minimum, Maximum]; with bounds 1 and 44, a value
      // of 0 becomes 1 and a value of 50 becomes 44 before conversion.
      int actualLevelPct = Math.Max(slideEmergencyLevel.Minimum, slideEmergencyLevel.Value);
      switch (EmergencyLevelUnit)
      {
        case LevelUnit.ArcPower:
          actualLevelPct = Math.Min(slideEmergencyLevel.Maximum,actualLevelPct);
          int realLevel = Dali.ArcPowerToLightLevel(actualLevelPct);
          // Formats the arc-power unit text from the percent sign and the converted level, so the
          // slider shows the light level that matches its raw value.
          slideEmergencyLevel.Unit = String.Format(Strings.Emergency_SliderArcPowerUnit, Dali.PERCENTAGE_SIGN, realLevel);
          break;
        case LevelUnit.Precentage:
          // Percentage mode uses a fixed unit string, so the clamped value computed above plays no
          // part here.
          slideEmergencyLevel.Unit = Strings.Emergency_SliderPercentageUnit;
          break;
      }
    }

    private void UpdateVisibilities()
    {
      ZentevikCheckBox c = chkDimmingAllowed;
      bool showDimming = _showEmergencyDimming;
      c.Visible = showDimming;
      // Hidden rows are collapsed to zero height rather than removed, so row indices stay fixed; a
      // shown row gets HeightPerRow, which is 17.
      tlpBase.RowStyles[EmgRows.DimmingRow].Height = (_showEmergencyDimming ? 1 : 0) * Rows.HeightPerRow;
      chkEmergencyEnabled.Visible = _showEnabled;
      tlpBase.RowStyles[EmgRows.EnabledRow].Height = (_showEnabled ? 1 : 0) * Rows.HeightPerRow;
    }

    #region Constants

    private class Rows
    {
      public const int HeightPerRow = 17;
    }

    private class EmgRows
    {
      /// <summary>
      /// These must match the rows where the designer places chkEmergencyEnabled (2) and
      /// chkDimmingAllowed (0); otherwise UpdateVisibilities would collapse the wrong row.
      /// </summary>
      public const int EnabledRow = 2;
      public const int DimmingRow = 0;
    }

    public enum LevelUnit
    {
      ArcPower,
      Precentage
    }
    #endregion

    #region Private fields
    private readonly ZentevikStatusDecorator _allowDimmingDecorator;
    private readonly ZentevikStatusDecorator _emergencyLevelDecorator;
    private bool _showEmergencyDimming;
    /// <summary>
    /// The constructor sets this back to false, so both optional rows start hidden.
    /// </summary>
    private bool _showEnabled = true;
    private LevelUnit _emergencyLevelUnit = LevelUnit.ArcPower;
    private bool _enablingAllowed;
    private bool _configuringAllowed;
    #endregion

    public ZentevikEmergencyControl()
    {
      _showEmergencyDimming = false;
      _showEnabled = false;
      _enablingAllowed = false;
      _configuringAllowed = false;
      InitializeComponent();
      // With every flag false, this hides both optional rows, and UpdateEnabling then disables all
      // three widgets until the host allows them.
      UpdateVisibilities();
      UpdateEnabling();
      // Value 2 is set before Minimum becomes 1 and Maximum 44, matching the designer's Value and
      // Maximum; UpdateLevelLabels then builds the first unit text from these.
      slideEmergencyLevel.Value = 2;
      slideEmergencyLevel.Minimum = 1;
      slideEmergencyLevel.Maximum = 44;
      chkEmergencyEnabled.Checked = false;
      chkDimmingAllowed.Checked = false;
      UpdateLevelLabels();

      // Each decorator wraps one widget and backs the matching StatusMessage property; Dispose
      // releases both.
      _allowDimmingDecorator = new ZentevikStatusDecorator(chkDimmingAllowed);
      _emergencyLevelDecorator = new ZentevikStatusDecorator(slideEmergencyLevel);
    }

    #region Designer Code
    #region Fields
    private FlickerFreePanel flickerFreePanel1;
    private TableLayoutPanel tlpBase;
    private ZentevikCheckBox chkDimmingAllowed;
    private ZentevikCheckBox chkEmergencyEnabled;
    private ZentevikLabel lblEmergencyLevel;
    private ZentevikSlider slideEmergencyLevel;
    #endregion

    #region InitializeComponent
    /// <summary>
    /// Builds a fill-docked panel holding a three-column table with every widget in column 2 and
    /// the slider spanning three columns, and hooks the widget change events to this control's
    /// handlers.
    /// </summary>
    private void InitializeComponent()
    {
      flickerFreePanel1 = new FlickerFreePanel();
      this.tlpBase = new System.Windows.Forms.TableLayoutPanel();
      this.chkEmergencyEnabled = new LordeMex.ZentevikCheckBox();
      this.lblEmergencyLevel = new LordeMex.ZentevikLabel();
      this.chkDimmingAllowed = new LordeMex.ZentevikCheckBox();
      this.slideEmergencyLevel = new ZentevikSlider();
      flickerFreePanel1.SuspendLayout();
      tlpBase.SuspendLayout();
      this.SuspendLayout();
      // 
      // flickerFreePanel1
      // 
      flickerFreePanel1.Controls.Add(tlpBase);
      flickerFreePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      flickerFreePanel1.Location = new System.Drawing.Point(2, 2);
      flickerFreePanel1.Name = "flickerFreePanel1";
      flickerFreePanel1.Size = new System.Drawing.Size(657, 291);
      flickerFreePanel1.TabIndex = 0;
      // 
      // tlpBase
      // 
      this.tlpBase.BackColor = System.Drawing.Color.Transparent;
      this.tlpBase.ColumnCount = 3;
      this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21F));
      this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tlpBase.Controls.Add(this.chkEmergencyEnabled, 2, 2);
      this.tlpBase.Controls.Add(this.lblEmergencyLevel, 2, 3);
      this.tlpBase.Controls.Add(this.chkDimmingAllowed, 2, 0);
      this.tlpBase.Controls.Add(slideEmergencyLevel, 2, 10);
      this.tlpBase.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tlpBase.Location = new System.Drawing.Point(2, 2);
      this.tlpBase.Name = "tlpBase";
      this.tlpBase.RowCount = 1;
      this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
      this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
      this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
      this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
      this.tlpBase.Size = new System.Drawing.Size(657, 291);
      this.tlpBase.TabIndex = 3;
      // 
      // slideEmergencyLevel
      // 
      slideEmergencyLevel.BackColor = System.Drawing.Color.FromArgb(33,33,33);
      this.tlpBase.SetColumnSpan(slideEmergencyLevel, 3);
      slideEmergencyLevel.Dock = System.Windows.Forms.DockStyle.Fill;
      slideEmergencyLevel.Location = new System.Drawing.Point(10, 440);
      slideEmergencyLevel.Unit = "";
      slideEmergencyLevel.Value = 2;
      slideEmergencyLevel.Maximum = 44;
      slideEmergencyLevel.Name = "slideEmergencyLevel";
      slideEmergencyLevel.Size = new System.Drawing.Size(595, 184);
      slideEmergencyLevel.TabIndex = 94;
      slideEmergencyLevel.WidgetStatus = LordeMex.BorderStatus.Information;
      slideEmergencyLevel.ValueChangedEvent += OnZentevikSliderValuesChange;
      // 
      // chkEmergencyEnabled
      // 
      this.chkEmergencyEnabled.Checked = false;
      this.chkEmergencyEnabled.Font = new System.Drawing.Font("Segoe UI", 21.75F);
      this.chkEmergencyEnabled.LabelText = "Emergency Enabled";
      this.chkEmergencyEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chkEmergencyEnabled.Location = new System.Drawing.Point(10, 10);
      this.chkEmergencyEnabled.Name = "chkEmergencyEnabled";
      this.chkEmergencyEnabled.Size = new System.Drawing.Size(288, 83);
      this.chkEmergencyEnabled.TabIndex = 91;
      this.chkEmergencyEnabled.WidgetStatus = LordeMex.BorderStatus.Information;
      this.chkEmergencyEnabled.CheckChangedEvent += OnZentevikCheckBoxFeatureEnabledChange;
      // 
      // lblEmergencyLevel
      // 
      this.lblEmergencyLevel.BackColor = System.Drawing.Color.FromArgb(33,33,33);
      this.lblEmergencyLevel.Font = new System.Drawing.Font("Segoe UI", 21.75F);
      this.lblEmergencyLevel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblEmergencyLevel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
      this.lblEmergencyLevel.Location = new System.Drawing.Point(10, 101);
      this.lblEmergencyLevel.Name = "lblEmergencyLevel";
      this.lblEmergencyLevel.Size = new System.Drawing.Size(288, 87);
      this.lblEmergencyLevel.TabIndex = 3;
      this.lblEmergencyLevel.AutoSize = false;
      this.lblEmergencyLevel.Text = "Emergency Level";
      this.lblEmergencyLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkDimmingAllowed
      // 
      this.chkDimmingAllowed.Checked = false;
      this.chkDimmingAllowed.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chkDimmingAllowed.Font = new System.Drawing.Font("Segoe UI", 21.75F);
      this.chkDimmingAllowed.LabelText = "Dimming Allowed";
      this.chkDimmingAllowed.Location = new System.Drawing.Point(10, 125);
      this.chkDimmingAllowed.Name = "chkDimmingAllowed";
      this.chkDimmingAllowed.Size = new System.Drawing.Size(288, 83);
      this.chkDimmingAllowed.TabIndex = 119;
      this.chkDimmingAllowed.WidgetStatus = LordeMex.BorderStatus.Information;
      this.chkDimmingAllowed.CheckChangedEvent += OnZentevikCheckBoxValuesChange;
      // 
      // ZentevikEmergencyControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(flickerFreePanel1);
      this.Name = "ZentevikEmergencyControl";
      this.Size = new System.Drawing.Size(657, 291);

      // Resume Layout
      flickerFreePanel1.ResumeLayout(false);
      tlpBase.ResumeLayout(false);
      tlpBase.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion  
    #endregion
  }
}
