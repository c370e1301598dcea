/*
 * Provides a panel where the user turns a module values reset on or off with a checkbox and picks
 * a lamp uptime in hours with a slider. The public properties wrap these two controls and a status
 * decorator. Getters read the controls directly, while setters pass their change to
 * Threading.ExecuteAction with this control. Checkbox changes raise FeatureResetEnabledChanged,
 * and slider changes raise ValuesChanged. Every property accessor first throws
 * ObjectDisposedException if the control has been disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    /// <inheritdoc />
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikResetModulesValuesCommandControl : UserControl
    {
        /// <summary>
        /// Attaches the status message to the slider; this control owns it and releases it in
        /// Dispose.
        /// </summary>
        readonly ZentevikStatusDecorator _valueDecorator;
        bool _configuringAllowed;

        TableLayoutPanel tableLayoutPanel1;
        ZentevikSlider zentevikSliderLampOntime;
        ZentevikCheckBox resetEnabledCheckBox;
        ZentevikLabel lblLampUptime;

        /// <inheritdoc />
        public ZentevikResetModulesValuesCommandControl()
        {
            // Starts true to match the default enabled state of the controls, because the
            // ConfiguringAllowed setter skips updating the controls when the value is unchanged.
            _configuringAllowed = true;

            InitializeComponent();

            // Must come after InitializeComponent, since the slider it wraps does not exist before
            // then.
            _valueDecorator = new ZentevikStatusDecorator(zentevikSliderLampOntime);
        }

        /// <inheritdoc />
        public event EventHandler FeatureResetEnabledChanged;

        /// <inheritdoc />
        public event EventHandler ValuesChanged;

        /// <inheritdoc />
        public int MinLampUptime
        {
            get
            {
                EnsureNotDisposed();
                return zentevikSliderLampOntime.Minimum;
            }
            set{
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { zentevikSliderLampOntime.Minimum = value;}, this);
            }
        }

        /// <inheritdoc />
        public int MaxLampUptime
        {
            get
            {
                EnsureNotDisposed();
                return zentevikSliderLampOntime.Maximum;
            }
            set{
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { zentevikSliderLampOntime.Maximum = value;}, this);
            }
        }

        /// <inheritdoc />
        public int SetLampUptimeValue
        {
            get
            {
                EnsureNotDisposed();
                return zentevikSliderLampOntime.Value;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { zentevikSliderLampOntime.Value = value; }, this);
            }
        }

        /// <inheritdoc />
        public BorderStatus SetLampUptimeValueStatus
        {
            get
            {
                EnsureNotDisposed();
                return zentevikSliderLampOntime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => {zentevikSliderLampOntime.WidgetStatus = value;}, this);
            }
        }

        /// <inheritdoc />
        public string SetLampUptimeValueStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _valueDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _valueDecorator.StatusMessage = value; }, this);
            }
        }

        /// <inheritdoc />
        public bool ResetEnabled
        {
            get
            {
                EnsureNotDisposed();
                return resetEnabledCheckBox.Checked;
            }

            set {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { resetEnabledCheckBox.Checked = value; }, this);
            }
        }

        /// <inheritdoc />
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
                // Assigning the current value again does nothing and schedules no UI update.
                if (_configuringAllowed == value) return;

                // The field is stored before SetUIConfiguring is scheduled because that method
                // reads it rather than taking the value as an argument.
                _configuringAllowed = value;

                Threading.ExecuteAction(SetUIConfiguring, this);
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Releases the decorator before the base class tears down the slider it decorates.
            _valueDecorator.Dispose();
            base.Dispose(disposing);
        }

        void EnsureNotDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Applies the single ConfiguringAllowed flag to both inputs, so they are always locked or
        /// unlocked together.
        /// </summary>
        void SetUIConfiguring()
        {
            resetEnabledCheckBox.Enabled = _configuringAllowed;
            zentevikSliderLampOntime.Enabled = _configuringAllowed;
        }

        void resetEnabledCheckBox_CheckChangedEvent(object sender, EventArgs e)
        {
            OnSettingsChanged();
        }

        void zentevikSliderLampOntime_ValueChangedEvent(object sender, EventArgs e)
        {
            OnValuesChanged();
        }

        void OnSettingsChanged()
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = FeatureResetEnabledChanged;

            if (handler == null)
                return;

            handler(this, new EventArgs());
        }

        void OnValuesChanged()
        {
            // Uses the same local copy pattern as OnSettingsChanged for ValuesChanged.
            var handler = ValuesChanged;

            if (handler == null)
                return;

            handler(this, new EventArgs());
        }

        /// <summary>
        /// Builds the grid and sets the slider unit to hours. It places the checkbox at column 2
        /// row 0, the slider at column 0 row 2 and the label at column 2 row 2. It also attaches
        /// the two change handlers, which are the only path to the public events.
        /// </summary>
        void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblLampUptime = new ZentevikLabel();
            resetEnabledCheckBox = new ZentevikCheckBox();
            zentevikSliderLampOntime = new ZentevikSlider();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 78F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            tableLayoutPanel1.Controls.Add(lblLampUptime, 2, 2);
            tableLayoutPanel1.Controls.Add(resetEnabledCheckBox, 2, 0);
            tableLayoutPanel1.Controls.Add(zentevikSliderLampOntime, 0, 2);

            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 10;

            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(674, 285);
            tableLayoutPanel1.TabIndex = 2;

            lblLampUptime.AutoSize = false;
            lblLampUptime.BackColor = Color.FromArgb(33, 33, 33);
            lblLampUptime.Dock = DockStyle.Fill;
            lblLampUptime.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblLampUptime.ForeColor = Color.FromArgb(28, 28, 28);
            lblLampUptime.Location = new Point(11, 11);
            lblLampUptime.Margin = new Padding(11);
            lblLampUptime.Name = "lblLampUptime";
            lblLampUptime.Size = new Size(291, 4);
            lblLampUptime.TabIndex = 10;
            lblLampUptime.Text = Strings.RESET_MODULES_VALUES_COMMAND_LABEL;
            lblLampUptime.TextAlign = ContentAlignment.MiddleLeft;

            resetEnabledCheckBox.Checked = false;
            resetEnabledCheckBox.ChildTag = null;
            resetEnabledCheckBox.Dock = DockStyle.Fill;
            resetEnabledCheckBox.Font = new Font("Microsoft Sans Serif", 8.25F);
            resetEnabledCheckBox.LabelText = Strings.RESET_MODULES_VALUES;
            resetEnabledCheckBox.Location = new Point(10, 197);
            resetEnabledCheckBox.Name = "resetEnabledCheckBox";
            resetEnabledCheckBox.ParentTag = null;
            resetEnabledCheckBox.Size = new Size(278, 184);
            resetEnabledCheckBox.TabIndex = 3;
            resetEnabledCheckBox.WidgetStatus = BorderStatus.On;
            resetEnabledCheckBox.CheckChangedEvent += new EventHandler(resetEnabledCheckBox_CheckChangedEvent);

            zentevikSliderLampOntime.BackColor = Color.FromArgb(33, 33, 33);
            zentevikSliderLampOntime.Dock = DockStyle.Fill;
            zentevikSliderLampOntime.Location = new Point(198, 10);
            zentevikSliderLampOntime.Name = "zentevikSliderLampOntime";
            zentevikSliderLampOntime.Size = new Size(193, 184);
            zentevikSliderLampOntime.TabIndex = 0;
            zentevikSliderLampOntime.Unit = "h";
            zentevikSliderLampOntime.WidgetStatus = BorderStatus.Default;
            zentevikSliderLampOntime.ValueChangedEvent += new EventHandler(zentevikSliderLampOntime_ValueChangedEvent);

            AutoScaleDimensions = new SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikResetModulesValuesCommandControl";
            Size = new Size(674, 285);

            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);

        }
    }
}
