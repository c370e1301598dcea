/*
 * A settings panel for touch-and-dim behaviour: a brown-out level slider, a power-on CCT slider
 * and several option check boxes, all laid out in one table. Public properties read straight from
 * the child controls and marshal every write through Threading.ExecuteAction. Changes inside the
 * panel come back out as events. Three show flags decide which optional rows are visible or
 * collapsed to zero height. Three allow flags decide which controls accept input. Every public
 * member first calls LaptopDispose, so any use after disposal throws instead of touching dead
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikTouchAndDimControl : UserControl
    {
        #region Constructor And Fields

        /// <summary>
        /// Limits and flags are set before InitializeComponent so the slider setup after it can use
        /// them. The state set after it overrides the designer defaults: use-last-known starts
        /// checked, ignore-toggle-limits unchecked, and both sliders start disabled. _minimum is
        /// still zero when it is applied to the brown-out slider.
        /// </summary>
        public ZentevikTouchAndDimControl() : base()
        {
            _minimumCCT = ValueLookup.ltj(279);
            _maximumCCT = ValueLookup.ltj(611);
            _maximum = ValueLookup.ltj(44);
            _showIgnoreToggleLimits = true;
            _enablingTunableWhiteAllowed = true;
            _enablingAllowed = true;
            _configuringAllowed = true;

            InitializeComponent();

            brownOutLevelSlider.Minimum = _minimum;
            brownOutLevelSlider.Maximum = _maximum;
            brownOutLevelSlider.Enabled = false;
            // Called after the range is set, so whatever the forced change triggers sees the final
            // minimum and maximum.
            brownOutLevelSlider.ForceSliderChangedEvent();
            useLastKnownLevelCheckBox.Checked = true;
            ignoreToggleLimitsCheckBox.Checked = false;
            chkEnabled.Visible = false;
            _brownOutDecorator = new ZentevikStatusDecorator(brownOutLevelSlider);
            chkEnableTW.Enabled = false;
            chkEnableTW.Visible = true;
            powerOnCCTValueSlider.Minimum = _minimumCCT;
            powerOnCCTValueSlider.Maximum = _maximumCCT;
            powerOnCCTValueSlider.Enabled = false;
            powerOnCCTValueSlider.ForceSliderChangedEvent();
            _powerOnCCTDecorator = new ZentevikStatusDecorator(powerOnCCTValueSlider);
            warning1Label.Visible = false;
            // Runs last, so the show flags (_showEnabled and _showEnabledTW default to false)
            // decide the visibility and row heights of the optional rows, overriding the
            // visibility values set just above.
            ChangeExtraRowVisibility();
        }

        /// <summary>
        /// Not read anywhere in this class; row heights are set from ValueLookup values instead.
        /// </summary>
        private const Int32 ROW_HEIGHT = 35;

        /// <summary>
        /// Each decorator wraps one slider and supplies the status message exposed by the matching
        /// ...StatusMessage property.
        /// </summary>
        private readonly ZentevikStatusDecorator _brownOutDecorator;
        private readonly ZentevikStatusDecorator _powerOnCCTDecorator;

        /// <summary>
        /// Set by SuspendEvents and cleared by ResumeEvents. Only OnFeatureEnabledChanged checks
        /// it; the other events fire regardless.
        /// </summary>
        private bool _suspendEvent;

        private Int32 _minimumCCT;
        private Int32 _maximumCCT;
        private Int32 _minimum;
        private Int32 _maximum;

        private Boolean _showEnabled;
        private Boolean _showEnabledTW;
        private Boolean _showIgnoreToggleLimits;
        private Boolean _enablingTunableWhiteAllowed;
        private Boolean _enablingAllowed;
        private Boolean _configuringAllowed;

        private TableLayoutPanel touchAndDimTableLayoutPanel;
        private ZentevikSlider brownOutLevelSlider;
        private ZentevikCheckBox useLastKnownLevelCheckBox;
        private ZentevikLabel powerOnLevelLabel;
        private ZentevikCheckBox ignoreToggleLimitsCheckBox;
        private ZentevikCheckBox chkEnabled;
        private ZentevikLabel warning1Label;
        private ZentevikSlider powerOnCCTValueSlider;
        private ZentevikLabel powerOnCCTLabel;
        private ZentevikCheckBox chkEnableTW;

        #endregion

        #region Event handlers

        /// <summary>
        /// Raised only from the FeatureEnabled setter, never by a user click, and silenced while
        /// events are suspended.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// These six events are raised from the child controls' change handlers, with no suspension
        /// check.
        /// </summary>
        public event EventHandler<EventArgs> PowerOnCCTLevelChanged;
        public event EventHandler<EventArgs> BrownOutLevelChanged;
        public event EventHandler<EventArgs> LastKnowLevelEnabledChanged;
        public event EventHandler<EventArgs> IgnoreToggleLimitsChanged;
        public event EventHandler<EventArgs> EnabledCheckBoxChanged;
        public event EventHandler<EventArgs> EnabledTunableWhiteCheckBoxChanged;

        #endregion

        #region Public properties

        #region Overrides

        /// <summary>
        /// Only the getter is overridden, so an assignment such as BackColor = Color.White in
        /// InitializeComponent still reaches the base setter, but reads always return the colour
        /// scheme's background.
        /// </summary>
        [Description("BackColor")]
        [Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                LaptopDispose();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }            
        }

        #endregion

        [Description("Minimum"), DefaultValue(0), Category("Behavior")]
        public Int32 Minimum
        {
            get
            {
                LaptopDispose();
                return _minimum;
            }
            // Applies only to the brown-out slider; the CCT slider keeps the range set in the
            // constructor.
            set
            {
                LaptopDispose();
                _minimum = value;
                brownOutLevelSlider.Minimum = _minimum;
            }
        }


        [Description("Maximum"), DefaultValue(254), Category("Behavior")]
        public Int32 Maximum
        {
            get
            {
                LaptopDispose();
                return _maximum;
            }
            set
            {
                LaptopDispose();
                _maximum = value;
                brownOutLevelSlider.Maximum = _maximum;
            }
        }

        public Boolean FeatureEnabled
        {
            get 
            {
                LaptopDispose();
                return chkEnabled.Checked;
            }
            // The box is set first and FeatureEnabledChanged is raised after it, so handlers read
            // the new Checked value. If the box's own change event fires, EnabledCheckBoxChanged
            // is raised as well, ignoring SuspendEvents.
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => chkEnabled.Checked = value, this);
                Threading.ExecuteAction(UpdateFeatureEnabledState, this);
            }
        }

        public Boolean TunableWhiteFeatureEnabled
        {
            get
            {
                LaptopDispose();
                return chkEnableTW.Checked;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => chkEnableTW.Checked = value, this);
            }
        }

        public Boolean ShowEnabled
        {
            get
            {
                LaptopDispose();
                return _showEnabled;
            }
            // Layout work happens only when the flag actually changes, so setting the same value
            // twice costs nothing.
            set
            {
                LaptopDispose();

                if (_showEnabled != value)
                {
                    _showEnabled = value;
                    Threading.ExecuteAction(ChangeExtraRowVisibility, this);
                }
            }
        }

        public Boolean ShowEnabledTW
        {
            get
            {
                LaptopDispose();
                return _showEnabledTW;
            }
            set
            {
                LaptopDispose();

                if (_showEnabledTW != value)
                {
                    _showEnabledTW = value;
                    Threading.ExecuteAction(ChangeExtraRowVisibility, this);
                }
            }
        }

        public Boolean LastKnowLevelEnabled
        {
            get
            {
                LaptopDispose();
                return useLastKnownLevelCheckBox.Checked;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => useLastKnownLevelCheckBox.Checked = value, this);
            }
        }

        public Boolean ShowIgnoreToggleLimits
        {
            get
            {
                LaptopDispose();
                return _showIgnoreToggleLimits;
            }
            // ChangeExtraRowVisibility is called directly because it already routes each of its
            // steps through Threading.ExecuteAction.
            set
            {
                LaptopDispose();

                if (_showIgnoreToggleLimits != value)
                {
                    _showIgnoreToggleLimits = value;
                    ChangeExtraRowVisibility();
                }
            }
        }

        public Boolean IgnoreToggleLimitsEnabled
        {
            get
            {
                LaptopDispose();
                return ignoreToggleLimitsCheckBox.Checked;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => ignoreToggleLimitsCheckBox.Checked = value, this);
            }
        }

        /// <summary>
        /// The getter reads the slider without marshalling; the setter goes through
        /// Threading.ExecuteAction and may trigger brownOutLevelSlider_ValueChangedEvent.
        /// </summary>
        public Int32 BrownOutValue
        {
            get
            {
                LaptopDispose();
                return brownOutLevelSlider.Value;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => brownOutLevelSlider.Value = value, this);
            }
        }

        public BorderStatus BrownOutValueStatus
        {
            get
            {
                LaptopDispose();
                return brownOutLevelSlider.WidgetStatus;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => brownOutLevelSlider.WidgetStatus = value, this);
            }
        }

        public String BrownOutValueStatusMessage
        {
            get
            {
                LaptopDispose();
                return _brownOutDecorator.StatusMessage;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => _brownOutDecorator.StatusMessage = value, this);
            }
        }

        // Configuring

        public Boolean ConfiguringAllowed
        {
            get
            {
                LaptopDispose();
                return _configuringAllowed;
            }
            set
            {
                LaptopDispose();

                // All three allow flags share ChangeConfiguringBlocks, which reapplies every
                // Enabled state, not just the one for the flag that changed.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(ChangeConfiguringBlocks, this);
                }
            }
        }

        public Boolean EnablingAllowed
        {
            get
            {
                LaptopDispose();
                return _enablingAllowed;
            }
            set
            {
                LaptopDispose();

                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(ChangeConfiguringBlocks, this);
                }
            }
        }

        public Boolean EnablingTunableWhiteAllowed
        {
            get
            {
                LaptopDispose();
                return _enablingTunableWhiteAllowed;
            }
            set
            {
                LaptopDispose();

                if (_enablingTunableWhiteAllowed != value)
                {
                    _enablingTunableWhiteAllowed = value;
                    Threading.ExecuteAction(ChangeConfiguringBlocks, this);
                }
            }
        }

        // PowerOnCCT

        public Int32 PowerOnCCTValue
        {
            get
            {
                LaptopDispose();
                return powerOnCCTValueSlider.Value;
            }
            // A new value may raise PowerOnCCTLevelChanged through
            // powerOnCCTValueSlider_ValueChangedEvent.
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => powerOnCCTValueSlider.Value = value, this);
            }
        }

        public BorderStatus PowerOnCCTValueStatus
        {
            get
            {
                LaptopDispose();
                return powerOnCCTValueSlider.WidgetStatus;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => powerOnCCTValueSlider.WidgetStatus = value, this);
            }
        }

        public String PowerOnCCTValueStatusMessage
        {
            get
            {
                LaptopDispose();
                return _powerOnCCTDecorator.StatusMessage;
            }
            set
            {
                LaptopDispose();
                Threading.ExecuteAction(() => _powerOnCCTDecorator.StatusMessage = value, this);
            }
        }

        #endregion
        
        #region Public functions

        /// <summary>
        /// Typical use is SuspendEvents, then setting FeatureEnabled, then ResumeEvents, so the
        /// programmatic change is not announced.
        /// </summary>
        public void SuspendEvents()
        {
            LaptopDispose();
            _suspendEvent = true;
        }

        public void ResumeEvents()
        {
            LaptopDispose();
            _suspendEvent = false;
        }

        #endregion

        /// <summary>
        /// The brown-out decorator is disposed before base.Dispose tears down the child controls.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            _brownOutDecorator.Dispose();

            base.Dispose(disposing); 
        }

        /// <summary>
        /// Throws ObjectDisposedException with the runtime type name; every public member calls
        /// this first.
        /// </summary>
        private void LaptopDispose()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        private void ChangeConfiguringBlocks()
        {
            // The two enabling boxes follow their own flags. The level, toggle-limit and slider
            // controls follow _configuringAllowed; the brown-out slider also stays disabled while
            // the last-known level is used.
            chkEnabled.Enabled = _enablingAllowed;
            chkEnableTW.Enabled = _enablingTunableWhiteAllowed;

            useLastKnownLevelCheckBox.Enabled = _configuringAllowed;
            ignoreToggleLimitsCheckBox.Enabled = _configuringAllowed;

            powerOnCCTValueSlider.Enabled = _configuringAllowed;
            // Example: with configuring allowed but use-last-known checked, the slider stays
            // disabled because the stored level is not used.
            brownOutLevelSlider.Enabled = _configuringAllowed && !useLastKnownLevelCheckBox.Checked;
        }

        /// <summary>
        /// The unit text is refreshed only for values from 0 up to the same lookup bound used as
        /// the initial _maximum. There the arc power is converted by Dali.ArcPowerToLightLevel and
        /// formatted with a lookup character. Values outside that range keep the previous unit
        /// text, but BrownOutLevelChanged still fires.
        /// </summary>
        private void brownOutLevelSlider_ValueChangedEvent(Object sender, EventArgs e)
        {
            if (brownOutLevelSlider.Value >= 0)
            {
                if (brownOutLevelSlider.Value <= ValueLookup.ltj(44))
                {
                    Int32 brownOutValueText = Utility.Dali.ArcPowerToLightLevel(brownOutLevelSlider.Value);
                    brownOutLevelSlider.Unit = String.Format(StringLookup.ltg(62658), (Char)ValueLookup.ltj(510), brownOutValueText); 
                }
            }

            FireBrownOutLevelChangedEvent();
        }

        /// <summary>
        /// Inside the lookup-bounded range the unit text is reset to a fixed lookup string; outside
        /// it the text is left as is. PowerOnCCTLevelChanged fires either way.
        /// </summary>
        private void powerOnCCTValueSlider_ValueChangedEvent(Object sender, EventArgs e)
        {
            Int32 powerOnCCTValue = powerOnCCTValueSlider.Value;

            if (powerOnCCTValue >= ValueLookup.ltj(454))
            {
                if (powerOnCCTValueSlider.Value <= ValueLookup.ltj(520))
                {
                    powerOnCCTValueSlider.Unit = StringLookup.ltg(62518);
                }
            }

            FireCCTLevelChangedEvent();
        }

        private void useLastKnownLevelCheckBox_CheckChangedEvent(Object sender, EventArgs e)
        {
            // This looks only at the check box. The next ChangeConfiguringBlocks call recombines
            // it with _configuringAllowed.
            brownOutLevelSlider.Enabled = !useLastKnownLevelCheckBox.Checked;
            FireLastKnowLevelEnabledChangedEvent();
        }

        private void ignoreToggleLimitsCheckBox_CheckChangedEvent(Object sender, EventArgs e)
        {
            FireIgnoreToggleLimitsChangedEvent();
        }

        private void chkEnabled_CheckChangedEvent(Object sender, EventArgs e)
        {
            FireEnabledCheckBoxChangedEvent();
        }

        private void chkEnableTW_CheckChangedEvent(Object sender, EventArgs e)
        {
            FireEnabledTunableWhiteCheckBoxChangedEvent();
        }

        /// <summary>
        /// Each Fire method checks for subscribers before invoking and passes a fresh EventArgs
        /// with this control as sender.
        /// </summary>
        private void FireBrownOutLevelChangedEvent()
        {
            if (BrownOutLevelChanged != null)
            {
                BrownOutLevelChanged(this, new EventArgs());
            }
        }

        private void FireCCTLevelChangedEvent()
        {
            if (PowerOnCCTLevelChanged != null)
            {
                PowerOnCCTLevelChanged(this, new EventArgs());
            }
        }

        private void FireLastKnowLevelEnabledChangedEvent()
        {
            if (LastKnowLevelEnabledChanged != null)
            {
                LastKnowLevelEnabledChanged(this, new EventArgs());
            }
        }

        private void FireIgnoreToggleLimitsChangedEvent()
        {
            if (IgnoreToggleLimitsChanged != null)
            {
                IgnoreToggleLimitsChanged(this, new EventArgs());
            }
        }

        private void FireEnabledCheckBoxChangedEvent()
        {
            if (EnabledCheckBoxChanged != null)
            {
                EnabledCheckBoxChanged(this, new EventArgs());
            }
        }

        private void FireEnabledTunableWhiteCheckBoxChangedEvent()
        {
            if (EnabledTunableWhiteCheckBoxChanged != null)
            {
                EnabledTunableWhiteCheckBoxChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Applies all three show flags in one pass. Each step is queued separately, and rows are
        /// hidden either by control visibility or by setting the row height to zero.
        /// </summary>
        private void ChangeExtraRowVisibility()
        {
            Threading.ExecuteAction(ChangeIgnoreToggleLimitsCheckBoxVisibility, this);

            Threading.ExecuteAction(ChangeTWFirstRowVisibility, this);
            Threading.ExecuteAction(ChangeTWWarning1RowVisibility, this);
            Threading.ExecuteAction(ChangeTWMainControlsVisibility, this);
            Threading.ExecuteAction(ChangeTWWarning2RowVisibility, this);
            Threading.ExecuteAction(ChangeTWCCTControlsVisibility, this);
            Threading.ExecuteAction(ChangeTWLastRowVisibility, this);

            Threading.ExecuteAction(ChangeEnabledFirstRowVisibility, this);
            Threading.ExecuteAction(ChangeEnabledLastRowVisibility, this);
        }

        /// <summary>
        /// Announces the enabled box's new state; OnFeatureEnabledChanged stays silent while events
        /// are suspended.
        /// </summary>
        private void UpdateFeatureEnabledState()
        {
            OnFeatureEnabledChanged(this, EventArgs.Empty);
        }

        private void OnFeatureEnabledChanged(Object sender, EventArgs e)
        {
            if (!_suspendEvent)
            {
                // Copying to a local keeps the null check and the call on the same delegate, even
                // if a handler unsubscribes in between.
                EventHandler handler = FeatureEnabledChanged;

                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void InitializeComponent()
        {
            touchAndDimTableLayoutPanel = new TableLayoutPanel();
            warning1Label = new ZentevikLabel();
            powerOnCCTValueSlider = new ZentevikSlider();
            powerOnCCTLabel = new ZentevikLabel();
            ignoreToggleLimitsCheckBox = new ZentevikCheckBox();
            useLastKnownLevelCheckBox = new ZentevikCheckBox();
            brownOutLevelSlider = new ZentevikSlider();
            powerOnLevelLabel = new ZentevikLabel();
            chkEnabled = new ZentevikCheckBox();
            chkEnableTW = new ZentevikCheckBox();
            touchAndDimTableLayoutPanel.SuspendLayout();
            SuspendLayout();

            touchAndDimTableLayoutPanel.ColumnCount = ValueLookup.ltj(10);
            touchAndDimTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(178)));
            touchAndDimTableLayoutPanel.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(179)));
            touchAndDimTableLayoutPanel.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(180)));
            touchAndDimTableLayoutPanel.Controls.Add(chkEnableTW, 0, 1);
            touchAndDimTableLayoutPanel.Controls.Add(warning1Label, ValueLookup.ltj(3), ValueLookup.ltj(12));
            touchAndDimTableLayoutPanel.Controls.Add(powerOnCCTValueSlider, 1, ValueLookup.ltj(11));
            touchAndDimTableLayoutPanel.Controls.Add(powerOnCCTLabel, 0, ValueLookup.ltj(11));
            touchAndDimTableLayoutPanel.Controls.Add(ignoreToggleLimitsCheckBox, 0, ValueLookup.ltj(1));
            touchAndDimTableLayoutPanel.Controls.Add(useLastKnownLevelCheckBox, 0, ValueLookup.ltj(3));
            touchAndDimTableLayoutPanel.Controls.Add(brownOutLevelSlider, 1, ValueLookup.ltj(10));
            touchAndDimTableLayoutPanel.Controls.Add(powerOnLevelLabel, 0, ValueLookup.ltj(10));
            touchAndDimTableLayoutPanel.Controls.Add(chkEnabled, 0, 0);
            touchAndDimTableLayoutPanel.Dock = (DockStyle)ValueLookup.ltj(1);
            touchAndDimTableLayoutPanel.Location = new Point(0, 0);
            touchAndDimTableLayoutPanel.Name = StringLookup.ltg(62512);
            touchAndDimTableLayoutPanel.RowCount = ValueLookup.ltj(16);
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            touchAndDimTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            touchAndDimTableLayoutPanel.Size = new Size(ValueLookup.ltj(612), ValueLookup.ltj(528));
            touchAndDimTableLayoutPanel.TabIndex = 0;

            warning1Label.AutoSize = true;
            warning1Label.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            touchAndDimTableLayoutPanel.SetColumnSpan(warning1Label, ValueLookup.ltj(3));
            warning1Label.Dock = (DockStyle)ValueLookup.ltj(1);
            warning1Label.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            warning1Label.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            warning1Label.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(32));
            warning1Label.Name = StringLookup.ltg(64456);
            touchAndDimTableLayoutPanel.SetRowSpan(warning1Label, ValueLookup.ltj(3));
            warning1Label.Size = new Size(ValueLookup.ltj(587), ValueLookup.ltj(23));
            warning1Label.TabIndex = ValueLookup.ltj(12);
            warning1Label.Text = StringLookup.ltg(64318);
            warning1Label.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            powerOnCCTValueSlider.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            touchAndDimTableLayoutPanel.SetColumnSpan(powerOnCCTValueSlider, ValueLookup.ltj(3));
            powerOnCCTValueSlider.Dock = (DockStyle)ValueLookup.ltj(1);
            powerOnCCTValueSlider.Location = new Point(ValueLookup.ltj(440), ValueLookup.ltj(35));
            powerOnCCTValueSlider.Name = StringLookup.ltg(64442);
            powerOnCCTValueSlider.Size = new Size(ValueLookup.ltj(613), ValueLookup.ltj(83));
            powerOnCCTValueSlider.TabIndex = ValueLookup.ltj(10);
            powerOnCCTValueSlider.Unit = StringLookup.ltg(64400);
            powerOnCCTValueSlider.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            powerOnCCTValueSlider.ValueChangedEvent += new EventHandler(powerOnCCTValueSlider_ValueChangedEvent);

            powerOnCCTLabel.AutoSize = true;
            powerOnCCTLabel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            powerOnCCTLabel.Dock = (DockStyle)ValueLookup.ltj(1);
            powerOnCCTLabel.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            powerOnCCTLabel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            powerOnCCTLabel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(30));
            powerOnCCTLabel.Name = StringLookup.ltg(62538);
            powerOnCCTLabel.Size = new Size(ValueLookup.ltj(26), ValueLookup.ltj(119));
            powerOnCCTLabel.TabIndex = ValueLookup.ltj(1);
            powerOnCCTLabel.Text = StringLookup.ltg(62532);
            powerOnCCTLabel.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            ignoreToggleLimitsCheckBox.Checked = true;
            ignoreToggleLimitsCheckBox.ChildTag = null;
            touchAndDimTableLayoutPanel.SetColumnSpan(ignoreToggleLimitsCheckBox, ValueLookup.ltj(10));
            ignoreToggleLimitsCheckBox.Dock = (DockStyle)ValueLookup.ltj(1);
            ignoreToggleLimitsCheckBox.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            ignoreToggleLimitsCheckBox.LabelText = StringLookup.ltg(64398);
            ignoreToggleLimitsCheckBox.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(575));
            ignoreToggleLimitsCheckBox.Name = StringLookup.ltg(64507);
            ignoreToggleLimitsCheckBox.ParentTag = null;
            ignoreToggleLimitsCheckBox.Size = new Size(ValueLookup.ltj(614), ValueLookup.ltj(69));
            ignoreToggleLimitsCheckBox.TabIndex = ValueLookup.ltj(1);
            ignoreToggleLimitsCheckBox.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            ignoreToggleLimitsCheckBox.CheckChangedEvent += new EventHandler(ignoreToggleLimitsCheckBox_CheckChangedEvent);

            useLastKnownLevelCheckBox.Checked = true;
            useLastKnownLevelCheckBox.ChildTag = null;
            touchAndDimTableLayoutPanel.SetColumnSpan(useLastKnownLevelCheckBox, ValueLookup.ltj(10));
            useLastKnownLevelCheckBox.Dock = (DockStyle)ValueLookup.ltj(1);
            useLastKnownLevelCheckBox.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            useLastKnownLevelCheckBox.LabelText = StringLookup.ltg(64329);
            useLastKnownLevelCheckBox.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(269));
            useLastKnownLevelCheckBox.Name = StringLookup.ltg(64166);
            useLastKnownLevelCheckBox.ParentTag = null;
            useLastKnownLevelCheckBox.Size = new Size(ValueLookup.ltj(614), ValueLookup.ltj(184));
            useLastKnownLevelCheckBox.TabIndex = 1;
            useLastKnownLevelCheckBox.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            useLastKnownLevelCheckBox.CheckChangedEvent += new EventHandler(useLastKnownLevelCheckBox_CheckChangedEvent);

            brownOutLevelSlider.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            touchAndDimTableLayoutPanel.SetColumnSpan(brownOutLevelSlider, ValueLookup.ltj(3));
            brownOutLevelSlider.Dock = (DockStyle)ValueLookup.ltj(1);
            brownOutLevelSlider.Location = new Point(ValueLookup.ltj(440), ValueLookup.ltj(181));
            brownOutLevelSlider.Name = StringLookup.ltg(64402);
            brownOutLevelSlider.Size = new Size(ValueLookup.ltj(613), ValueLookup.ltj(184));
            brownOutLevelSlider.TabIndex = ValueLookup.ltj(3);
            brownOutLevelSlider.Unit = "";
            brownOutLevelSlider.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            brownOutLevelSlider.ValueChangedEvent += new EventHandler(brownOutLevelSlider_ValueChangedEvent);

            powerOnLevelLabel.AutoSize = true;
            powerOnLevelLabel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            powerOnLevelLabel.Dock = (DockStyle)ValueLookup.ltj(1);
            powerOnLevelLabel.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            powerOnLevelLabel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            powerOnLevelLabel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(103));
            powerOnLevelLabel.Name = StringLookup.ltg(62586);
            powerOnLevelLabel.Size = new Size(ValueLookup.ltj(26), ValueLookup.ltj(23));
            powerOnLevelLabel.TabIndex = ValueLookup.ltj(10);
            powerOnLevelLabel.Text = StringLookup.ltg(62548);
            powerOnLevelLabel.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            chkEnabled.Checked = true;
            chkEnabled.ChildTag = null;
            touchAndDimTableLayoutPanel.SetColumnSpan(chkEnabled, ValueLookup.ltj(10));
            chkEnabled.Dock = (DockStyle)ValueLookup.ltj(1);
            chkEnabled.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            chkEnabled.LabelText = StringLookup.ltg(64478);
            chkEnabled.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(10));
            chkEnabled.Name = StringLookup.ltg(64453);
            chkEnabled.ParentTag = null;
            chkEnabled.Size = new Size(ValueLookup.ltj(614), ValueLookup.ltj(83));
            chkEnabled.TabIndex = 0;
            chkEnabled.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            chkEnabled.CheckChangedEvent += new EventHandler(chkEnabled_CheckChangedEvent);

            chkEnableTW.Checked = true;
            chkEnableTW.ChildTag = null;
            touchAndDimTableLayoutPanel.SetColumnSpan(chkEnableTW, ValueLookup.ltj(10));
            chkEnableTW.Dock = (DockStyle)ValueLookup.ltj(1);
            chkEnableTW.Font = new Font(StringLookup.ltg(62578), ValueLookup.mvf(2));
            chkEnableTW.LabelText = StringLookup.ltg(64152);
            chkEnableTW.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(125));
            chkEnableTW.Name = StringLookup.ltg(62478);
            chkEnableTW.ParentTag = null;
            chkEnableTW.Size = new Size(ValueLookup.ltj(614), ValueLookup.ltj(83));
            chkEnableTW.TabIndex = ValueLookup.ltj(13);
            chkEnableTW.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            chkEnableTW.CheckChangedEvent += new EventHandler(chkEnableTW_CheckChangedEvent);

            AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(touchAndDimTableLayoutPanel);
            Name = StringLookup.ltg(62484);
            Size = new Size(ValueLookup.ltj(612), ValueLookup.ltj(528));
            touchAndDimTableLayoutPanel.ResumeLayout(false);
            touchAndDimTableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Reads the public property, so the disposal guard runs here too.
        /// </summary>
        private void ChangeIgnoreToggleLimitsCheckBoxVisibility()
        {
            ignoreToggleLimitsCheckBox.Visible = ShowIgnoreToggleLimits;
        }

        private void ChangeEnabledFirstRowVisibility()
        {
            chkEnabled.Visible = _showEnabled;
        }

        private void ChangeEnabledLastRowVisibility()
        {
            // Row 0 holds chkEnabled; a zero height collapses it so the rows below move up.
            touchAndDimTableLayoutPanel.RowStyles[0].Height = _showEnabled ? ValueLookup.ltj(119) : 0;
        }

        private void ChangeTWFirstRowVisibility()
        {
            warning1Label.Visible = _showEnabledTW;
        }

        private void ChangeTWMainControlsVisibility()
        {
            chkEnableTW.Visible = _showEnabledTW;
        }

        private void ChangeTWLastRowVisibility()
        {
            // Row 1 holds chkEnableTW and is collapsed along with it when _showEnabledTW is false.
            touchAndDimTableLayoutPanel.RowStyles[1].Height = _showEnabledTW ? ValueLookup.ltj(119) : 0;
        }

        private void ChangeTWWarning1RowVisibility()
        {
            // The index is the row that holds the CCT slider and its label.
            touchAndDimTableLayoutPanel.RowStyles[ValueLookup.ltj(11)].Height = _showEnabledTW ? ValueLookup.ltj(119) : 0;
        }

        private void ChangeTWWarning2RowVisibility()
        {
            // Sized with the same lookup height as the other optional rows when _showEnabledTW is
            // set, and 0 otherwise.
            touchAndDimTableLayoutPanel.RowStyles[ValueLookup.ltj(13)].Height = _showEnabledTW ? ValueLookup.ltj(119) : 0;
        }

        private void ChangeTWCCTControlsVisibility()
        {
            // Uses the same lookup height as the other optional rows, so all of them shown
            // together add equal space.
            touchAndDimTableLayoutPanel.RowStyles[ValueLookup.ltj(14)].Height = _showEnabledTW ? ValueLookup.ltj(119) : 0;
        }
    }
}
