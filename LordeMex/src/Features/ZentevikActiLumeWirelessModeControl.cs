/*
 * Presents seven wireless-mode settings: four integer text boxes, three drop-down lists and a
 * checkbox that switches the prolong timer to infinite. The text-box values are cached in int
 * fields, which the public setters write and the Validated handlers refresh from the boxes; the
 * drop-down values are read from and written to the combo boxes themselves. Each public member
 * first checks for disposal and sends widget updates through Utility.Threading.ExecuteAction with
 * this control. Every user edit that gets through validation, and every combo or checkbox change,
 * ends in InvokeValuesChanged. The status properties pass a BorderStatus and a message to each
 * input's widget and decorator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikActiLumeWirelessModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Key code 8, the character a Backspace press produces. The KeyPress filter lets it
        /// through alongside digits, and it also triggers validation.
        /// </summary>
        private const char DELETE = (char)8;
        /// <summary>
        /// Matches the 25-pixel absolute rows in the layout. It is used to restore row 4 when the
        /// retention-time row is shown.
        /// </summary>
        private const int ROW_HEIGHT_RETENTION_TIME = 25;

        /// <summary>
        /// One decorator per input, each built in the public constructor around a single widget; it
        /// holds that input's status message and is disposed in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _holdTimerDecorator;
        private readonly ZentevikStatusDecorator _prolongTimerDecorator;
        private readonly ZentevikStatusDecorator _lightStatusDecorator;
        private readonly ZentevikStatusDecorator _backgroundLevelDecorator;
        private readonly ZentevikStatusDecorator _group1OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _calibratedSetpointDecorator;
        private readonly ZentevikStatusDecorator _retentionTimeDecorator;
        /// <summary>
        /// The cached text-box values start at -1 until a setter or a Validated handler writes
        /// them. Validating also falls back to them, so an unparsable box before any value is set
        /// becomes "-1".
        /// </summary>
        private int _prolongTimerValue;
        private int _holdTimeValue;
        private int _backgroundLevelValue;
        private int _calibratedSetpoint;
        /// <summary>
        /// Mirrors tableLayoutPanel.Enabled; it starts true, matching a panel that is enabled by
        /// default.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// InitializeComponent must run before the combo setup and the decorators, because both use
        /// the designer-created widgets. Each combo starts with one placeholder entry, key 0 with
        /// empty text, until the real lists are supplied through the Set*Values methods.
        /// </summary>
        public ZentevikActiLumeWirelessModeControl(bool hasRetentionTime)
        {
            _prolongTimerValue = -1;
            _holdTimeValue = -1;
            _backgroundLevelValue = -1;
            _calibratedSetpoint = -1;
            _configuringAllowed = true;

            InitializeComponent();

            SetLightStatusValues(new Dictionary<int, string>() { { 0, string.Empty } });
            SetOccupancyModes(new Dictionary<int, string>() { { 0, string.Empty } });
            SetRetentionTimes(new Dictionary<int, string> { { 0, string.Empty } });

            _holdTimerDecorator = new ZentevikStatusDecorator(tbHoldTime);
            _prolongTimerDecorator = new ZentevikStatusDecorator(tbProlongTime);
            _lightStatusDecorator = new ZentevikStatusDecorator(cboLightStatus);
            _backgroundLevelDecorator = new ZentevikStatusDecorator(tbBackgroundLevel);
            _group1OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup1OccupancyMode);
            _calibratedSetpointDecorator = new ZentevikStatusDecorator(tbCalibratedSetpoint);
            _retentionTimeDecorator = new ZentevikStatusDecorator(cboRetentionTime);

            // When hasRetentionTime is false, all three retention-time widgets are hidden and row
            // 4 is collapsed to height 0. The rows below it then move up and leave no gap.
            lblRetentionTime.Visible = hasRetentionTime;
            lblRetentionTimeUnit.Visible = hasRetentionTime;
            cboRetentionTime.Visible = hasRetentionTime;

            // Adjust row height
            tableLayoutPanel.RowStyles[4].Height = hasRetentionTime ? ROW_HEIGHT_RETENTION_TIME : 0;
        }

        /// <summary>
        /// Sets only the cached fields. It does not call InitializeComponent or create the
        /// decorators.
        /// </summary>
        private ZentevikActiLumeWirelessModeControl()
        {
            _prolongTimerValue = -1;
            _holdTimeValue = -1;
            _backgroundLevelValue = -1;
            _calibratedSetpoint = -1;
            _configuringAllowed = true;
        }

        /// <summary>
        /// The getter returns the cached field, not tbHoldTime.Text, so digits typed but not yet
        /// validated are not reported. The setter skips the widget write when the value is
        /// unchanged. For example, setting 30 twice writes "30" only once.
        /// </summary>
        public int HoldTimer
        {
            get
            {
                ThrowIfDisposed();
                return _holdTimeValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_holdTimeValue != value)
                {
                    _holdTimeValue = value;
                    Utility.Threading.ExecuteAction(() => tbHoldTime.Text = value.ToString(CultureInfo.InvariantCulture), this);
                }
            }
        }

        /// <summary>
        /// The getter reads the widget directly, without going through ExecuteAction; only the
        /// setter is routed.
        /// </summary>
        public BorderStatus HoldTimerStatus
        {
            get
            {
                ThrowIfDisposed();
                return tbHoldTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => tbHoldTime.WidgetStatus = value, this);
            }
        }

        public string HoldTimerStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _holdTimerDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _holdTimerDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The setter only changes the checkbox. Enabling or disabling tbProlongTime follows from
        /// chkProlongTimeInfinite_CheckChangedEvent, provided the checkbox raises CheckChangedEvent
        /// when Checked is set.
        /// </summary>
        public bool ProlongTimerInfiniteChecked
        {
            get
            {
                ThrowIfDisposed();
                return chkProlongTimeInfinite.Checked;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => chkProlongTimeInfinite.Checked = value, this);
            }
        }

        /// <summary>
        /// Stays independent of the infinite checkbox: the number is kept and reported even while
        /// the box is disabled.
        /// </summary>
        public int ProlongTimer
        {
            get
            {
                ThrowIfDisposed();
                return _prolongTimerValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_prolongTimerValue != value)
                {
                    _prolongTimerValue = value;
                    Utility.Threading.ExecuteAction(() => tbProlongTime.Text = value.ToString(CultureInfo.InvariantCulture), this);
                }
            }
        }

        public BorderStatus ProlongTimerStatus
        {
            get
            {
                ThrowIfDisposed();
                return tbProlongTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => tbProlongTime.WidgetStatus = value, this);
            }
        }

        public string ProlongTimerStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _prolongTimerDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _prolongTimerDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The lambda writes into the local v, and the getter returns whatever v holds once
        /// ExecuteAction returns. If the action has not run by then, the result is the default 0.
        /// GetComboBoxValue turns the current selection back into its integer key.
        /// </summary>
        public int LightStatus
        {
            get
            {
                ThrowIfDisposed();
                int v = default;
                Utility.Threading.ExecuteAction(() => v = GetComboBoxValue(cboLightStatus), this);
                return v;
            }
            set
            {
                ThrowIfDisposed();
                // SetComboBoxValue selects the entry whose key is value. The key has to exist in
                // the dictionary most recently passed to SetLightStatusValues.
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboLightStatus, value), this);
            }
        }

        public BorderStatus LightStatusStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboLightStatus.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboLightStatus.WidgetStatus = value, this);
            }
        }

        public string LightStatusStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _lightStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _lightStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Works like HoldTimer: the cached value is written on change and read back without
        /// touching the text box.
        /// </summary>
        public int BackgroundLevel
        {
            get
            {
                ThrowIfDisposed();
                return _backgroundLevelValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_backgroundLevelValue != value)
                {
                    _backgroundLevelValue = value;
                    Utility.Threading.ExecuteAction(() => tbBackgroundLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
                }
            }
        }

        public BorderStatus BackgroundLevelStatus
        {
            get
            {
                ThrowIfDisposed();
                return tbBackgroundLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => tbBackgroundLevel.WidgetStatus = value, this);
            }
        }

        public string BackgroundLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _backgroundLevelDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _backgroundLevelDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Same read pattern as LightStatus, with the key taken from the list passed to
        /// SetOccupancyModes.
        /// </summary>
        public int Group1OccupancyMode
        {
            get
            {
                ThrowIfDisposed();
                int v = default;
                Utility.Threading.ExecuteAction(() => v = GetComboBoxValue(cboGroup1OccupancyMode), this);
                return v;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboGroup1OccupancyMode, value), this);
            }
        }

        public BorderStatus Group1OccupancyModeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboGroup1OccupancyMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboGroup1OccupancyMode.WidgetStatus = value, this);
            }
        }

        public string Group1OccupancyModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group1OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _group1OccupancyModeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The text box allows five characters here, against three for the other number boxes.
        /// Programmatic writes through this setter are not cut to that length by the key filter.
        /// </summary>
        public int CalibratedSetpoint
        {
            get
            {
                ThrowIfDisposed();
                return _calibratedSetpoint;
            }
            set
            {
                ThrowIfDisposed();
                if (_calibratedSetpoint != value)
                {
                    _calibratedSetpoint = value;
                    Utility.Threading.ExecuteAction(() => tbCalibratedSetpoint.Text = value.ToString(CultureInfo.InvariantCulture), this);
                }
            }
        }

        public BorderStatus CalibratedSetpointStatus
        {
            get
            {
                ThrowIfDisposed();
                return tbCalibratedSetpoint.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => tbCalibratedSetpoint.WidgetStatus = value, this);
            }
        }

        public string CalibratedSetpointStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _calibratedSetpointDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _calibratedSetpointDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Still readable and writable when the retention-time row is hidden, because the combo box
        /// exists either way.
        /// </summary>
        public int RetentionTime
        {
            get
            {
                ThrowIfDisposed();
                int v = default;
                Utility.Threading.ExecuteAction(() => v = GetComboBoxValue(cboRetentionTime), this);
                return v;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboRetentionTime, value), this);
            }
        }

        public BorderStatus RetentionTimeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboRetentionTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboRetentionTime.WidgetStatus = value, this);
            }
        }

        public string RetentionTimeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _retentionTimeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _retentionTimeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Disabling the panel locks every input at once, the checkbox included. The lambda reads
        /// _configuringAllowed when it runs, not the value captured at the time of the call.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                ThrowIfDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(() => tableLayoutPanel.Enabled = _configuringAllowed, this);
                }
            }
        }

        /// <summary>
        /// Replaces the light-status choices by rebuilding cboLightStatus from the dictionary. Keys
        /// become the values that LightStatus returns and accepts.
        /// </summary>
        public void SetLightStatusValues(Dictionary<int, string> lightStatusValues)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboLightStatus, lightStatusValues), this);
        }

        public void SetOccupancyModes(Dictionary<int, string> occupancyModes)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboGroup1OccupancyMode, occupancyModes), this);
        }

        public void SetRetentionTimes(Dictionary<int, string> retentionTimes)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboRetentionTime, retentionTimes), this);
        }

        /// <summary>
        /// The decorators are released before the base disposal, while the widgets they wrap are
        /// still alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _holdTimerDecorator.Dispose();
            _prolongTimerDecorator.Dispose();
            _lightStatusDecorator.Dispose();
            _backgroundLevelDecorator.Dispose();
            _group1OccupancyModeDecorator.Dispose();
            _calibratedSetpointDecorator.Dispose();
            _retentionTimeDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Guard used by every public member, so any use after disposal throws
        /// ObjectDisposedException naming the runtime type.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #region Event

        /// <summary>
        /// Shared by all three combo boxes. Any selection change, including one made through a
        /// property setter, notifies listeners.
        /// </summary>
        private void WirelessModeControl_ValuesChanged(object sender, EventArgs e)
        {
            this.InvokeValuesChanged();
        }

        /// <summary>
        /// Checking infinite disables the prolong text box; unchecking enables it again. Either way
        /// a values-changed notification follows.
        /// </summary>
        private void chkProlongTimeInfinite_CheckChangedEvent(object sender, EventArgs e)
        {
            this.tbProlongTime.Enabled = chkProlongTimeInfinite.Checked == false;
            this.InvokeValuesChanged();
        }
        #endregion

        #region TextBox Validation
        /// <summary>
        /// Shared by all four number boxes. e.Cancel is never set, so this handler never holds
        /// focus on a box.
        /// </summary>
        private void tosAttributes_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }

            if (!int.TryParse(tb.Text, out _))
            {
                // Text that is not an integer, including an empty box, is replaced with the box's
                // stored value, so Validated reads a number and focus is still allowed to leave.
                int stored = tb == tbHoldTime ? _holdTimeValue : tb == tbProlongTime ? _prolongTimerValue : tb == tbBackgroundLevel ? _backgroundLevelValue : _calibratedSetpoint;
                tb.Text = stored.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Shared key filter for the four number boxes. Only digits and DELETE reach the text, so a
        /// minus sign or a decimal point can never be typed.
        /// </summary>
        private void tosAttributes_KeyPress(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;

            // Validate whenever a DELETE happens
            if (key == DELETE)
            {
                Validate();
            }

            // A true e.Handled discards the key. For example, '7' gives false and is inserted,
            // while 'a' or '-' gives true and is dropped.
            e.Handled = char.IsDigit(e.KeyChar) || e.KeyChar == DELETE ? false : true;
        }

        #endregion

        #region Global event handler

        /// <summary>
        /// Runs after Validating, which guarantees the text parses. The cached field then takes the
        /// parsed number, and listeners are notified even if the number did not change.
        /// </summary>
        private void tbHoldTime_Validated(object sender, EventArgs e)
        {
            _holdTimeValue = int.Parse(tbHoldTime.Text);
            this.InvokeValuesChanged();
        }

        /// <summary>
        /// Updates the cached value even while the infinite checkbox is checked, because the two
        /// are stored separately.
        /// </summary>
        private void tbProlongTime_Validated(object sender, EventArgs e)
        {
            _prolongTimerValue = int.Parse(tbProlongTime.Text);
            this.InvokeValuesChanged();
        }

        private void tbBackgroundLevel_Validated(object sender, EventArgs e)
        {
            _backgroundLevelValue = int.Parse(tbBackgroundLevel.Text);
            this.InvokeValuesChanged();
        }

        /// <summary>
        /// The parsed number becomes the cached setpoint that CalibratedSetpoint returns. Before
        /// this runs, the getter keeps returning the previous value.
        /// </summary>
        private void tbCalibratedSetpoint_Validated(object sender, EventArgs e)
        {
            _calibratedSetpoint = int.Parse(tbCalibratedSetpoint.Text);
            this.InvokeValuesChanged();
        }
        #endregion
    }
}
