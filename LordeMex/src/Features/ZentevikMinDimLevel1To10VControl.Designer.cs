using LordeMex;

namespace LordeMex.Features
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Utility;

    partial class ZentevikMinDimLevel1To10VControl
    {
        private ZentevikSlider slLightLevel;

        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox enabledCheckBox;
        private ZentevikLabel lblCurveSelection;
        private ZentevikComboBox cboCurveSelection;
        private ZentevikLabel lblMinimumDimLevel;

        private ZentevikGroupBox grbDimToOff;
        private TableLayoutPanel tlpDimToOff;
        private ZentevikLabel lblFadeOffTimeUnit;
        private ZentevikCheckBox enabledDimToOffCheckBox;
        private ZentevikLabel lblFadeOnTimeUnit;
        private ZentevikLabel lblFadeOnTime;
        private ZentevikComboBox cboFadeOffTime;
        private ZentevikLabel lblFadeOffTime;
        private ZentevikComboBox cboFadeOnTime;

        private const byte ONE_TO_NINE_VOLT_LINEAR_INDEX = 2;

        private const byte ONE_TO_NINE_REVERSED_LINEAR_INDEX = 4;

        private const byte ZERO_TO_FIVE_REVERSED_LINEAR_INDEX = 5;

        /// <summary>
        /// The default height to configure the specific row
        /// </summary>
        private const byte DEFAULT_ROW_HEIGHT = 35;

        /// <summary>
        /// The row height to hide the specific row
        /// </summary>
        private const byte HIDE_ROW = 0;

        #region Fields and attributes

        /// <summary>
        /// Notifies that <see cref="LightLevelValue"/> (e.g. light level) has changed.
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;

        /// <summary>
        /// Notifies that the enable check box has changed.
        /// </summary>
        public new event EventHandler<EventArgs> EnabledChanged;

        /// <summary>
        /// Notifies that the dim to off check box has changed.
        /// </summary>
        public event EventHandler EnabledDimToOffChanged;

        /// <summary>
        /// Notifies that the selected fade on time has changed.
        /// </summary>
        public event EventHandler<EventArgs> FadeOnTimeValueChanged;

        /// <summary>
        /// Notifies that the selected fade off time has changed.
        /// </summary>
        public event EventHandler<EventArgs> FadeOffTimeValueChanged;

        #endregion Fields and attributes

        #region Properties

        /// <summary>
        /// Gets the Light Level Widget Minimum limit
        /// </summary>
        public int LightLevelMinimum
        {
            get
            {
                VerifyObjectDisposed();
                return slLightLevel.Minimum;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => slLightLevel.Minimum = value, this);
            }
        }

        /// <summary>
        /// Gets the Light Level Widget Maximum limit
        /// </summary>
        public int LightLevelMaximum
        {
            get
            {
                VerifyObjectDisposed();
                return slLightLevel.Maximum;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => slLightLevel.Maximum = value, this);
            }
        }

        /// <summary>
        /// Sets the measurement unit associated with the Light Level
        /// </summary>
        public string LightLevelUnit
        {
            get
            {
                VerifyObjectDisposed();
                return slLightLevel.Unit;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => slLightLevel.Unit = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the Light Level Value as soon as the Slider value
        /// is changed, this value will also be updated.
        /// </summary>
        public int LightLevelValue
        {
            get
            {
                VerifyObjectDisposed();
                return slLightLevel.Value;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => slLightLevel.Value = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the Curve Selection Value as soon as the ComboBox selection
        /// is changed, this value will also be updated.
        /// </summary>
        public byte CurveSelectionValue
        {
            get
            {
                VerifyObjectDisposed();
                return (byte)cboCurveSelection.SelectedValue;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboCurveSelection, value), this);
            }
        }

        /// <summary>
        /// Gets or sets the Fade On Time Value as soon as the ComboBox selection
        /// is changed, this value will also be updated.
        /// </summary>
        public byte FadeOnTimeValue
        {
            get
            {
                VerifyObjectDisposed();
                return (byte)cboFadeOnTime.SelectedValue;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboFadeOnTime, value), this);
            }
        }

        /// <summary>
        /// Gets or sets the Fade Off Time Value as soon as the ComboBox selection
        /// is changed, this value will also be updated.
        /// </summary>
        public byte FadeOffTimeValue
        {
            get
            {
                VerifyObjectDisposed();
                return (byte)cboFadeOffTime.SelectedValue;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboFadeOffTime, value), this);
            }
        }

        public bool CanEnableDisable
        {
            get
            {
                VerifyObjectDisposed();
                return _canEnableDisable;
            }
            set
            {
                VerifyObjectDisposed();
                if (_canEnableDisable != value)
                {
                    _canEnableDisable = value;
                    Utility.Threading.ExecuteAction(UpdateWidgetVisibility, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets if the checkbox in the dialog is checked
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                VerifyObjectDisposed();
                return enabledCheckBox.Checked;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => enabledCheckBox.Checked = value, this);
                Utility.Threading.ExecuteAction(UpdateWidgetVisibility, this);
            }
        }

        /// <summary>
        /// Gets or sets if the dim to off checkbox is checked
        /// </summary>
        public bool EnableDimToOff
        {
            get
            {
                VerifyObjectDisposed();
                return enabledDimToOffCheckBox.Checked;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => enabledDimToOffCheckBox.Checked = value, this);
                Utility.Threading.ExecuteAction(UpdateWidgetStatus, this);
            }
        }

        /// <summary>
        /// Indicates whether the Feature offers a curve selection
        /// </summary>
        public bool HasCurveSelection
        {
            get
            {
                VerifyObjectDisposed();
                return _curveSelection;
            }
            set
            {
                VerifyObjectDisposed();
                _curveSelection = value;
                Utility.Threading.ExecuteAction(UpdateWidgetVisibility, this);
            }
        }

        /// <summary>
        /// Get or set whether the dim to off settings should be displayed
        /// </summary>
        public bool HasDimToOff
        {
            get
            {
                VerifyObjectDisposed();
                return _hasDimToOff;
            }
            set
            {
                VerifyObjectDisposed();
                _hasDimToOff = value;
                Utility.Threading.ExecuteAction(UpdateWidgetVisibility, this);
            }
        }

        /// <summary>
        /// Gets or sets the ValueStatus border status.
        /// </summary>
        public BorderStatus ValueStatus
        {
            get
            {
                VerifyObjectDisposed();
                return slLightLevel.WidgetStatus;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => slLightLevel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the ValueStatusMessage tool tip.
        /// </summary>
        public string ValueStatusMessage
        {
            get
            {
                VerifyObjectDisposed();
                return _valueStatusDecorator.StatusMessage;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => _valueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the CurveSelectionValueStatus border status.
        /// </summary>
        public BorderStatus CurveSelectionValueStatus
        {
            get
            {
                VerifyObjectDisposed();
                return cboCurveSelection.WidgetStatus;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => cboCurveSelection.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the CurveSelectionValueStatusMessage tool tip.
        /// </summary>
        public string CurveSelectionValueStatusMessage
        {
            get
            {
                VerifyObjectDisposed();
                return _curveSelectionValueStatusDecorator.StatusMessage;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => _curveSelectionValueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the FadeOnTimeValueStatus border status.
        /// </summary>
        public BorderStatus FadeOnTimeValueStatus
        {
            get
            {
                VerifyObjectDisposed();
                return cboFadeOnTime.WidgetStatus;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => cboFadeOnTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the FadeOnTimeValueStatusMessage tool tip.
        /// </summary>
        public string FadeOnTimeValueStatusMessage
        {
            get
            {
                VerifyObjectDisposed();
                return _fadeOnTimeValueStatusDecorator.StatusMessage;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => _fadeOnTimeValueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the FadeOffTimeValueStatus border status.
        /// </summary>
        public BorderStatus FadeOffTimeValueStatus
        {
            get
            {
                VerifyObjectDisposed();
                return cboFadeOffTime.WidgetStatus;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => cboFadeOffTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the FadeOffTimeValueStatusMessage tool tip.
        /// </summary>
        public string FadeOffTimeValueStatusMessage
        {
            get
            {
                VerifyObjectDisposed();
                return _fadeOffTimeValueStatusDecorator.StatusMessage;
            }
            set
            {
                VerifyObjectDisposed();
                Utility.Threading.ExecuteAction(() => _fadeOffTimeValueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Indicates whether the Feature allows the configuration of this filter.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                VerifyObjectDisposed();
                return _configuringAllowed;
            }
            set
            {
                VerifyObjectDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(UpdateWidgetStatus, this);
                }
            }
        }

        /// <summary>
        /// Indicates whether the Feature allows to enable or disable this filter.
        /// </summary>
        public bool EnablingAllowed
        {
            get
            {
                VerifyObjectDisposed();
                return _enablingAllowed;
            }
            set
            {
                VerifyObjectDisposed();
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Utility.Threading.ExecuteAction(UpdateWidgetStatus, this);
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initialize available curves, should be called before enabling the widget
        /// </summary>
        public void InitializeCurveSelection(Dictionary<byte, string> availableCurves)
        {
            VerifyObjectDisposed();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboCurveSelection, availableCurves, CurveSelectionValueChanged), this);
        }

        /// <summary>
        /// Initialize available fade time, should be called before enabling the widget
        /// </summary>
        public void InitializeFadeTimes(Dictionary<byte, string> availableFadeTime)
        {
            VerifyObjectDisposed();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboFadeOnTime, availableFadeTime, FadeOnTimeSelectionChanged), this);
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboFadeOffTime, availableFadeTime, FadeOffTimeSelectionChanged), this);
        }

        /// <summary>
        /// Disables the events of this control.
        /// </summary>
        public void SuspendEvents()
        {
            VerifyObjectDisposed();
            _fireEvents = false;
        }

        /// <summary>
        /// Allows the events of this control to occur.
        /// </summary>
        public void ResumeEvents()
        {
            VerifyObjectDisposed();
            _fireEvents = true;
        }

        protected void SetComboBoxValue(ComboBox comboBox, byte value)
        {
            comboBox.SelectedValue = ((List<KeyValuePair<byte, string>>)comboBox.DataSource).Any(x => x.Key == value) ? value : ((List<KeyValuePair<byte, string>>)comboBox.DataSource).First().Key;
        }

        /// <summary>
        /// Initialize the ComboBox with provided values
        /// </summary>
        protected void InitializeComboBox(ComboBox comboBox, Dictionary<byte, string> dataSource, EventHandler eventHandler)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");
            if (dataSource.Count == 0)
                throw new ArgumentOutOfRangeException("dataSource", "dataSource is empty");

            comboBox.DataSource = dataSource.ToList();
            comboBox.SelectedValueChanged += eventHandler;
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            comboBox.SelectedIndex = 0;
        }

        #region Private Constructor methods

        /// <summary>
        /// Throws when the control has already been disposed.
        /// </summary>
        private void VerifyObjectDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Called when the slider value has changed.
        /// </summary>
        private void LightLevelValueChanged(object sender, EventArgs e)
        {
            FireValueChanged();
        }

        /// <summary>
        /// Called when the enable check box has changed.
        /// </summary>
        private void EnabledCheckChanged(object sender, EventArgs e)
        {
            FireEnabledChanged();
        }

        /// <summary>
        /// Called when the dim to off check box has changed.
        /// </summary>
        private void EnabledDimToOffCheckChanged(object sender, EventArgs e)
        {
            FireEnabledDimToOffChanged();
        }

        private void CurveSelectionValueChanged(object sender, EventArgs e)
        {
            byte curve = (byte)cboCurveSelection.SelectedValue;
            if (curve == ONE_TO_NINE_VOLT_LINEAR_INDEX || curve == ONE_TO_NINE_REVERSED_LINEAR_INDEX || curve == ZERO_TO_FIVE_REVERSED_LINEAR_INDEX)
            {
                slLightLevel.Visible = false;
                tableLayoutPanel1.RowStyles[1].Height = HIDE_ROW;
            }
            else
            {
                slLightLevel.Visible = true;
                tableLayoutPanel1.RowStyles[1].Height = 88;
            }

            FireValueChanged();
        }

        /// <summary>
        /// Called when the fade on time selection has changed.
        /// </summary>
        private void FadeOnTimeSelectionChanged(object sender, EventArgs e)
        {
            if (_fireEvents)
            {
                EventHandler<EventArgs> handler = FadeOnTimeValueChanged;
                if (handler == null)
                    return;
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when the fade off time selection has changed.
        /// </summary>
        private void FadeOffTimeSelectionChanged(object sender, EventArgs e)
        {
            if (_fireEvents)
            {
                EventHandler<EventArgs> handler = FadeOffTimeValueChanged;
                if (handler == null)
                    return;
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the ValueChanged event.
        /// </summary>
        private void FireValueChanged()
        {
            if (_fireEvents)
            {
                EventHandler<EventArgs> handler = ValueChanged;
                if (handler == null)
                    return;
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the EnabledChanged event.
        /// </summary>
        private void FireEnabledChanged()
        {
            if (_fireEvents)
            {
                EventHandler<EventArgs> handler = EnabledChanged;
                if (handler == null)
                    return;
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the EnabledDimToOffChanged event.
        /// </summary>
        private void FireEnabledDimToOffChanged()
        {
            if (_fireEvents)
            {
                EventHandler handler = EnabledDimToOffChanged;
                if (handler == null)
                    return;
                handler(this, new EventArgs());
            }
        }

        #endregion Private Constructor methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _valueStatusDecorator.Dispose();
            _curveSelectionValueStatusDecorator.Dispose();
            _fadeOnTimeValueStatusDecorator.Dispose();
            _fadeOffTimeValueStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            slLightLevel = new ZentevikSlider();
            enabledCheckBox = new ZentevikCheckBox();
            cboCurveSelection = new ZentevikComboBox();
            lblMinimumDimLevel = new ZentevikLabel();
            lblCurveSelection = new ZentevikLabel();
            grbDimToOff = new ZentevikGroupBox();
            tlpDimToOff = new TableLayoutPanel();
            lblFadeOffTimeUnit = new ZentevikLabel();
            enabledDimToOffCheckBox = new ZentevikCheckBox();
            lblFadeOnTimeUnit = new ZentevikLabel();
            lblFadeOnTime = new ZentevikLabel();
            cboFadeOffTime = new ZentevikComboBox();
            lblFadeOffTime = new ZentevikLabel();
            cboFadeOnTime = new ZentevikComboBox();
            tableLayoutPanel1.SuspendLayout();
            grbDimToOff.SuspendLayout();
            tlpDimToOff.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 142F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.Controls.Add(slLightLevel, 1, 1);
            tableLayoutPanel1.Controls.Add(enabledCheckBox, 0, 0);
            tableLayoutPanel1.Controls.Add(cboCurveSelection, 1, 2);
            tableLayoutPanel1.Controls.Add(lblMinimumDimLevel, 0, 1);
            tableLayoutPanel1.Controls.Add(lblCurveSelection, 0, 2);
            tableLayoutPanel1.Controls.Add(grbDimToOff, 0, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 173F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.Size = new Size(114, 509);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // slLightLevel
            // 
            slLightLevel.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel1.SetColumnSpan(slLightLevel, 2);
            slLightLevel.Dock = DockStyle.Fill;
            slLightLevel.Location = new Point(145, 126);
            slLightLevel.Margin = new Padding(4);
            slLightLevel.Name = "slLightLevel";
            slLightLevel.Size = new Size(437, 184);
            slLightLevel.TabIndex = 0;
            slLightLevel.Unit = "cd";
            slLightLevel.WidgetStatus = BorderStatus.None;
            slLightLevel.ValueChangedEvent += LightLevelValueChanged;
            // 
            // enabledCheckBox
            // 
            enabledCheckBox.Checked = true;
            enabledCheckBox.ChildTag = null;
            enabledCheckBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            enabledCheckBox.LabelText = "Enable";
            enabledCheckBox.Location = new Point(3, 3);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.ParentTag = null;
            enabledCheckBox.Size = new Size(282, 130);
            enabledCheckBox.TabIndex = 1;
            enabledCheckBox.WidgetStatus = BorderStatus.None;
            enabledCheckBox.CheckChangedEvent += EnabledCheckChanged;
            // 
            // cboCurveSelection
            // 
            cboCurveSelection.BackColor = Color.White;
            cboCurveSelection.Dock = DockStyle.Fill;
            cboCurveSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCurveSelection.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            cboCurveSelection.ForeColor = Color.FromArgb(27, 27, 27);
            cboCurveSelection.FormattingEnabled = true;
            cboCurveSelection.Location = new Point(472, 371);
            cboCurveSelection.Margin = new Padding(3, 16, 3, 3);
            cboCurveSelection.Name = "cboCurveSelection";
            cboCurveSelection.Size = new Size(145, 76);
            cboCurveSelection.TabIndex = 3;
            cboCurveSelection.WidgetStatus = BorderStatus.None;
            // 
            // lblMinimumDimLevel
            // 
            lblMinimumDimLevel.AutoSize = true;
            lblMinimumDimLevel.BackColor = Color.FromArgb(33, 33, 33);
            lblMinimumDimLevel.Dock = DockStyle.Fill;
            lblMinimumDimLevel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblMinimumDimLevel.ForeColor = Color.FromArgb(28, 28, 28);
            lblMinimumDimLevel.Location = new Point(3, 119);
            lblMinimumDimLevel.Name = "lblMinimumDimLevel";
            lblMinimumDimLevel.Size = new Size(282, 93);
            lblMinimumDimLevel.TabIndex = 4;
            lblMinimumDimLevel.Text = "Minimum Dim Level";
            lblMinimumDimLevel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCurveSelection
            // 
            lblCurveSelection.AutoSize = true;
            lblCurveSelection.BackColor = Color.FromArgb(33, 33, 33);
            lblCurveSelection.Dock = DockStyle.Fill;
            lblCurveSelection.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblCurveSelection.ForeColor = Color.FromArgb(28, 28, 28);
            lblCurveSelection.Location = new Point(3, 237);
            lblCurveSelection.Name = "lblCurveSelection";
            lblCurveSelection.Size = new Size(282, 93);
            lblCurveSelection.TabIndex = 2;
            lblCurveSelection.Text = "Curve Selection";
            lblCurveSelection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // grbDimToOff
            // 
            grbDimToOff.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(grbDimToOff, 3);
            grbDimToOff.Controls.Add(tlpDimToOff);
            grbDimToOff.FlatStyle = FlatStyle.System;
            grbDimToOff.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point);
            grbDimToOff.Location = new Point(3, 483);
            grbDimToOff.Name = "grbDimToOff";
            grbDimToOff.Size = new Size(590, 299);
            grbDimToOff.TabIndex = 18;
            grbDimToOff.TabStop = false;
            grbDimToOff.WidgetStatus = BorderStatus.None;
            // 
            // tlpDimToOff
            // 
            tlpDimToOff.ColumnCount = 3;
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 174F));
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6F));
            tlpDimToOff.Controls.Add(lblFadeOffTimeUnit, 2, 2);
            tlpDimToOff.Controls.Add(enabledDimToOffCheckBox, 0, 0);
            tlpDimToOff.Controls.Add(lblFadeOnTimeUnit, 2, 1);
            tlpDimToOff.Controls.Add(lblFadeOnTime, 0, 1);
            tlpDimToOff.Controls.Add(cboFadeOffTime, 1, 2);
            tlpDimToOff.Controls.Add(lblFadeOffTime, 0, 2);
            tlpDimToOff.Controls.Add(cboFadeOnTime, 1, 1);
            tlpDimToOff.Dock = DockStyle.Top;
            tlpDimToOff.Location = new Point(3, 16);
            tlpDimToOff.Name = "tlpDimToOff";
            tlpDimToOff.RowCount = 3;
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tlpDimToOff.RowStyles.Add(new RowStyle());
            tlpDimToOff.Size = new Size(591, 167);
            tlpDimToOff.TabIndex = 0;
            // 
            // lblFadeOffTimeUnit
            // 
            lblFadeOffTimeUnit.AutoSize = true;
            lblFadeOffTimeUnit.BackColor = Color.FromArgb(33, 33, 33);
            lblFadeOffTimeUnit.Dock = DockStyle.Fill;
            lblFadeOffTimeUnit.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblFadeOffTimeUnit.ForeColor = Color.FromArgb(28, 28, 28);
            lblFadeOffTimeUnit.Location = new Point(592, 237);
            lblFadeOffTimeUnit.Name = "lblFadeOffTimeUnit";
            lblFadeOffTimeUnit.Size = new Size(69, 62);
            lblFadeOffTimeUnit.TabIndex = 17;
            lblFadeOffTimeUnit.Text = "sec";
            lblFadeOffTimeUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // enabledDimToOffCheckBox
            // 
            enabledDimToOffCheckBox.Checked = true;
            enabledDimToOffCheckBox.ChildTag = null;
            enabledDimToOffCheckBox.Dock = DockStyle.Fill;
            enabledDimToOffCheckBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            enabledDimToOffCheckBox.LabelText = "Enable Dim to Off       ";
            enabledDimToOffCheckBox.Location = new Point(3, 3);
            enabledDimToOffCheckBox.Name = "enabledDimToOffCheckBox";
            enabledDimToOffCheckBox.ParentTag = null;
            enabledDimToOffCheckBox.Size = new Size(137, 83);
            enabledDimToOffCheckBox.TabIndex = 15;
            enabledDimToOffCheckBox.WidgetStatus = BorderStatus.None;
            enabledDimToOffCheckBox.CheckChangedEvent += EnabledDimToOffCheckChanged;
            // 
            // lblFadeOnTimeUnit
            // 
            lblFadeOnTimeUnit.AutoSize = true;
            lblFadeOnTimeUnit.BackColor = Color.FromArgb(33, 33, 33);
            lblFadeOnTimeUnit.Dock = DockStyle.Fill;
            lblFadeOnTimeUnit.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblFadeOnTimeUnit.ForeColor = Color.FromArgb(28, 28, 28);
            lblFadeOnTimeUnit.Location = new Point(592, 119);
            lblFadeOnTimeUnit.Name = "lblFadeOnTimeUnit";
            lblFadeOnTimeUnit.Size = new Size(69, 93);
            lblFadeOnTimeUnit.TabIndex = 16;
            lblFadeOnTimeUnit.Text = "sec";
            lblFadeOnTimeUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFadeOnTime
            // 
            lblFadeOnTime.AutoSize = true;
            lblFadeOnTime.BackColor = Color.FromArgb(33, 33, 33);
            lblFadeOnTime.Dock = DockStyle.Fill;
            lblFadeOnTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblFadeOnTime.ForeColor = Color.FromArgb(28, 28, 28);
            lblFadeOnTime.Location = new Point(3, 119);
            lblFadeOnTime.Name = "lblFadeOnTime";
            lblFadeOnTime.Size = new Size(137, 93);
            lblFadeOnTime.TabIndex = 13;
            lblFadeOnTime.Text = "Fade On Time        ";
            lblFadeOnTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboFadeOffTime
            // 
            cboFadeOffTime.BackColor = Color.White;
            cboFadeOffTime.Dock = DockStyle.Fill;
            cboFadeOffTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFadeOffTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            cboFadeOffTime.ForeColor = Color.FromArgb(27, 27, 27);
            cboFadeOffTime.FormattingEnabled = true;
            cboFadeOffTime.Location = new Point(252, 371);
            cboFadeOffTime.Margin = new Padding(3, 16, 3, 3);
            cboFadeOffTime.Name = "cboFadeOffTime";
            cboFadeOffTime.Size = new Size(145, 76);
            cboFadeOffTime.TabIndex = 12;
            cboFadeOffTime.WidgetStatus = BorderStatus.None;
            // 
            // lblFadeOffTime
            // 
            lblFadeOffTime.AutoSize = true;
            lblFadeOffTime.BackColor = Color.FromArgb(33, 33, 33);
            lblFadeOffTime.Dock = DockStyle.Fill;
            lblFadeOffTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblFadeOffTime.ForeColor = Color.FromArgb(28, 28, 28);
            lblFadeOffTime.Location = new Point(3, 237);
            lblFadeOffTime.Name = "lblFadeOffTime";
            lblFadeOffTime.Size = new Size(137, 62);
            lblFadeOffTime.TabIndex = 14;
            lblFadeOffTime.Text = "Fade Off Time      ";
            lblFadeOffTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboFadeOnTime
            // 
            cboFadeOnTime.BackColor = Color.White;
            cboFadeOnTime.Dock = DockStyle.Fill;
            cboFadeOnTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFadeOnTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point);
            cboFadeOnTime.ForeColor = Color.FromArgb(27, 27, 27);
            cboFadeOnTime.FormattingEnabled = true;
            cboFadeOnTime.Location = new Point(252, 104);
            cboFadeOnTime.Margin = new Padding(3, 16, 3, 3);
            cboFadeOnTime.Name = "cboFadeOnTime";
            cboFadeOnTime.Size = new Size(145, 76);
            cboFadeOnTime.TabIndex = 5;
            cboFadeOnTime.WidgetStatus = BorderStatus.None;
            // 
            // LightingSimpleFilter
            // 
            AutoScaleDimensions = new SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "LightingSimpleFilter";
            Size = new Size(114, 509);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            grbDimToOff.ResumeLayout(false);
            tlpDimToOff.ResumeLayout(false);
            tlpDimToOff.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
