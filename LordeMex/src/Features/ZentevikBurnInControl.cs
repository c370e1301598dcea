/*
 * Provides a WinForms panel for switching burn-in on and choosing its level and time, each either
 * from a slider or from a use-default checkbox. Public properties first check for disposal, read
 * the child checkboxes and sliders directly, and write them through
 * Utility.Threading.ExecuteAction. The check and slider change handlers work out which sliders are
 * enabled and then raise FeatureEnabledChanged or ValuesChanged. The ConfiguringAllowed and
 * EnablingAllowed flags drive a separate enabling pass in UpdateEnabledStates. The level slider's
 * unit text is refreshed from Dali.ArcPowerToLightLevel whenever its value changes within 1 to
 * 254.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Feature type level burn in configuration widget, it is used to configuration the burn
    /// in level and time, it has also the option to use the default burn in level and time values
    /// for a given model.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikBurnInControl : UserControl
    {
        /// <summary>
        /// Holds the status message for the level slider. It and the time decorator are built in
        /// the constructor only after InitializeComponent has created the sliders, and both are
        /// disposed in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _burnInLevelDecorator;
        private readonly ZentevikStatusDecorator _burnInTimeDecorator;
        /// <summary>
        /// Gates only burninEnabledCheckBox in UpdateEnabledStates; it stays false until
        /// EnablingAllowed is set.
        /// </summary>
        private bool _enablingAllowed;
        /// <summary>
        /// Gates the two default checkboxes and both sliders in UpdateEnabledStates.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// Occurs when the burnin enabling checkbox is checked or unchecked.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// Occurs when the values of the burnin time or burnin level are changed.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Initializes a new instance of the ZentevikBurnInControl class.
        /// </summary>
        public ZentevikBurnInControl()
        {
            this._enablingAllowed = false;
            this._configuringAllowed = false;
            // The child controls must exist before the property setters below run, since each
            // setter writes straight into one of them.
            this.InitializeComponent();
            // Both start values lie inside the slider ranges set in InitializeComponent: 1 to 254
            // for level and a maximum of 380 for time.
            this.BurnInTime = 100;
            this.BurnInLevel = 254;
            this.UseDefaultBurnInLevel = true;
            this.UseDefaultBurnInTime = true;
            // The decorators wrap the already built sliders, so the status-message properties work
            // only once the constructor has finished.
            this._burnInLevelDecorator = new ZentevikStatusDecorator(this.burninLevelSlider);
            this._burnInTimeDecorator = new ZentevikStatusDecorator(this.burninTimeSlider);
        }

        /// <summary>
        /// Gets or sets whether or not to use default burn in level.
        /// </summary>
        public bool UseDefaultBurnInLevel
        {
            get
            {
                // Getters read the child control on the calling thread; only the setters go
                // through Utility.Threading.ExecuteAction.
                this.ThrowIfDisposed();
                return this.defaultLevelCheckBox.Checked;
            }
            set
            {
                this.ThrowIfDisposed();
                // A resulting CheckChangedEvent lands in OnDefaultLevelCheckChanged, which
                // re-evaluates the level slider and raises ValuesChanged.
                Utility.Threading.ExecuteAction(() => this.defaultLevelCheckBox.Checked = value, this);
            }
        }

        /// <summary>
        /// Gets or sets whether or not to use default burn in time.
        /// </summary>
        public bool UseDefaultBurnInTime
        {
            get
            {
                this.ThrowIfDisposed();
                return this.defaultTimeCheckBox.Checked;
            }
            set
            {
                this.ThrowIfDisposed();
                // A resulting CheckChangedEvent lands in OnDefaultTimeCheckChanged.
                Utility.Threading.ExecuteAction(() => this.defaultTimeCheckBox.Checked = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in level.
        /// </summary>
        public int BurnInLevel
        {
            get
            {
                this.ThrowIfDisposed();
                return this.burninLevelSlider.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                // The value has to fit the slider range of 1 to 254; in-range values get a
                // light-level unit in OnBurnInLevelValueChanged.
                Utility.Threading.ExecuteAction(() => this.burninLevelSlider.Value = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in level status.
        /// </summary>
        public BorderStatus BurnInLevelStatus
        {
            get
            {
                this.ThrowIfDisposed();
                // The status is stored on the slider itself, while the matching message lives in
                // _burnInLevelDecorator.
                return this.burninLevelSlider.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => this.burninLevelSlider.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in level status message.
        /// </summary>
        public string BurnInLevelStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._burnInLevelDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => this._burnInLevelDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in time.
        /// </summary>
        public int BurnInTime
        {
            get
            {
                this.ThrowIfDisposed();
                return this.burninTimeSlider.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                // The time slider's Maximum is 380; its Minimum is left at the slider's own
                // default.
                Utility.Threading.ExecuteAction(() => this.burninTimeSlider.Value = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in time status.
        /// </summary>
        public BorderStatus BurnInTimeStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.burninTimeSlider.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => this.burninTimeSlider.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the burn in time status message.
        /// </summary>
        public string BurnInTimeStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._burnInTimeDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => this._burnInTimeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets whether or not burnin enabled is checked.
        /// </summary>
        public bool BurnInEnabled
        {
            get
            {
                this.ThrowIfDisposed();
                return this.burninEnabledCheckBox.Checked;
            }
            set
            {
                this.ThrowIfDisposed();
                // Changing the check runs OnBurnInEnabledCheckChanged, which enables or disables
                // the dependent controls and raises FeatureEnabledChanged.
                Utility.Threading.ExecuteAction(() => this.burninEnabledCheckBox.Checked = value, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to allow configuring.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                this.ThrowIfDisposed();
                return this._configuringAllowed;
            }
            set
            {
                this.ThrowIfDisposed();
                // Enabled states are refreshed only on an actual change; the field is written on
                // the calling thread before the refresh is passed to
                // Utility.Threading.ExecuteAction.
                if (this._configuringAllowed != value)
                {
                    this._configuringAllowed = value;
                    Utility.Threading.ExecuteAction(this.UpdateEnabledStates, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to allow enabling.
        /// </summary>
        public bool EnablingAllowed
        {
            get
            {
                this.ThrowIfDisposed();
                return this._enablingAllowed;
            }
            set
            {
                this.ThrowIfDisposed();
                // Uses the same change-only pattern as ConfiguringAllowed.
                if (this._enablingAllowed != value)
                {
                    this._enablingAllowed = value;
                    Utility.Threading.ExecuteAction(this.UpdateEnabledStates, this);
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Runs whatever the value of disposing, disposing both decorators before the base
            // class disposes the child controls they wrap.
            this._burnInLevelDecorator.Dispose();
            this._burnInTimeDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enable disable the display elements depending on the values preselected.
        /// __ConfiguringAllowed__ and __EnablingAllowed__.
        /// </summary>
        private void UpdateEnabledStates()
        {
            // Uses only the two flags and ignores the check states, while the check-changed
            // handlers set the same Enabled properties from check states, so whichever ran last
            // decides. For example, ConfiguringAllowed true enables both sliders even while their
            // default boxes are checked, until the next check change.
            this.burninEnabledCheckBox.Enabled = this._enablingAllowed;
            this.defaultLevelCheckBox.Enabled = this._configuringAllowed;
            this.burninTimeSlider.Enabled = this._configuringAllowed;
            this.burninLevelSlider.Enabled = this._configuringAllowed;
            this.defaultTimeCheckBox.Enabled = this._configuringAllowed;
        }

        /// <summary>
        /// Checks if the widget is disposed.
        /// </summary>
        private void ThrowIfDisposed()
        {
            // Once IsDisposed is true, this throws ObjectDisposedException named after the runtime
            // type, so a subclass reports its own name.
            if (this.IsDisposed == false)
            {
                return;
            }

            throw new ObjectDisposedException(this.GetType().Name);
        }

        /// <summary>
        /// Handles changes to default or enabled checkbox states and burnin enabled state.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDefaultTimeCheckChanged(object sender, EventArgs e)
        {
            // The time slider is usable only when burn-in is on and the default time is off.
            // Enabled true with default true gives false, and enabled false gives false regardless
            // of the default box.
            this.burninTimeSlider.Enabled = (this.burninEnabledCheckBox.Checked ?
                (this.defaultTimeCheckBox.Checked ? false : true) :
                false
            );
            // Raised on every default toggle, not only when a slider moves.
            this.OnValuesChanged();
        }

        /// <summary>
        /// Handles changes to default or enabled checkbox states and burnin enabled state.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDefaultLevelCheckChanged(object sender, EventArgs e)
        {
            // Applies the same rule as for the time slider, using the level slider and
            // defaultLevelCheckBox.
            this.burninLevelSlider.Enabled = (this.burninEnabledCheckBox.Checked ?
                (this.defaultLevelCheckBox.Checked ? false : true) :
                false
            );
            this.OnValuesChanged();
        }

        /// <summary>
        /// Sets the burnin level unit to the light level when the level is within the valid range.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnBurnInLevelValueChanged(object sender, EventArgs e)
        {
            int lightLevel;
            // Matches the slider's 1 to 254 range; outside it the previous unit text stays.
            if (this.burninLevelSlider.Value >= 1 && this.burninLevelSlider.Value <= 254)
            {
                lightLevel = Dali.ArcPowerToLightLevel(this.burninLevelSlider.Value);
                // The format puts the light level between two percent signs, so a level L gives "%
                // L %".
                this.burninLevelSlider.Unit = string.Format("{0} {1:D} {0}", '%', lightLevel);
            }

            // Raised for every value change, whether in range or not.
            this.OnValuesChanged();
        }

        /// <summary>
        /// Send change notification if configuration is selected.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnBurnInTimeValueChanged(object sender, EventArgs e)
        {
            // No unit text is derived for time; any change is forwarded as ValuesChanged.
            this.OnValuesChanged();
        }

        /// <summary>
        /// Handles changes to the burnin state and its effects on other widgets.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnBurnInEnabledCheckChanged(object sender, EventArgs e)
        {
            // When burn-in is on, each slider is enabled exactly when its default box is
            // unchecked, and both default boxes become enabled. When it is off, all four are
            // disabled.
            this.burninLevelSlider.Enabled = this.burninEnabledCheckBox.Checked ?
                this.defaultLevelCheckBox.Checked == false :
                false;
            this.defaultLevelCheckBox.Enabled = this.burninEnabledCheckBox.Checked;
            this.burninTimeSlider.Enabled = this.burninEnabledCheckBox.Checked ?
                this.defaultTimeCheckBox.Checked == false :
                false;
            this.defaultTimeCheckBox.Enabled = this.burninEnabledCheckBox.Checked;
            // Only FeatureEnabledChanged is raised here, not ValuesChanged.
            this.OnFeatureEnabledChanged();
        }

        /// <summary>
        /// Triggers the FeatureEnabledChanged event.
        /// </summary>
        private void OnFeatureEnabledChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var eventHandler = this.FeatureEnabledChanged;
            if (eventHandler == null)
            {
                return;
            }

            // A new EventArgs is created on each raise.
            eventHandler(this, new EventArgs());
        }

        /// <summary>
        /// Triggers the ValuesChanged event.
        /// </summary>
        private void OnValuesChanged()
        {
            // Uses the same copy-then-invoke pattern as OnFeatureEnabledChanged.
            var eventHandler = this.ValuesChanged;
            if (eventHandler == null)
            {
                return;
            }

            eventHandler(this, new EventArgs());
        }

        #region Component initialization

        /// <summary>
        /// Initializes components for this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.flickerFreePanel1 = new FlickerFreePanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.burninEnabledCheckBox = new ZentevikCheckBox();
            this.burninLevelLabel = new ZentevikLabel();
            this.label1 = new ZentevikLabel();
            this.defaultTimeCheckBox = new ZentevikCheckBox();
            this.defaultLevelCheckBox = new ZentevikCheckBox();
            this.burninLevelSlider = new ZentevikSlider();
            this.burninTimeSlider = new ZentevikSlider();
            this.flickerFreePanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // flickerFreePanel1
            // 
            this.flickerFreePanel1.Controls.Add(this.tableLayoutPanel2);
            this.flickerFreePanel1.Dock = DockStyle.Fill;
            this.flickerFreePanel1.Location = new System.Drawing.Point(1, 1);
            this.flickerFreePanel1.Name = "flickerFreePanel1";
            this.flickerFreePanel1.Size = new System.Drawing.Size(639, 38);
            this.flickerFreePanel1.TabIndex = 3;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 5F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel2.Controls.Add(this.burninEnabledCheckBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.burninLevelLabel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 1, 10);
            this.tableLayoutPanel2.Controls.Add(this.defaultTimeCheckBox, 0, 10);
            this.tableLayoutPanel2.Controls.Add(this.defaultLevelCheckBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.burninLevelSlider, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.burninTimeSlider, 1, 11);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 12;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.AutoSize, 23.38155F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.AutoSize, 23.38155F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.AutoSize, 16.35816F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.AutoSize, 23.38155F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.AutoSize, 16.35816F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(639, 38);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // burninEnabledCheckBox
            // 
            this.burninEnabledCheckBox.Checked = false;
            this.burninEnabledCheckBox.Dock = DockStyle.Fill;
            this.burninEnabledCheckBox.Font = new System.Drawing.Font("MetaOT-Norm", 7.2F);
            this.burninEnabledCheckBox.LabelText = "";
            this.burninEnabledCheckBox.Location = new System.Drawing.Point(10, 10);
            this.burninEnabledCheckBox.Name = "";
            this.burninEnabledCheckBox.Size = new System.Drawing.Size(37, 83);
            this.burninEnabledCheckBox.TabIndex = 91;
            this.burninEnabledCheckBox.WidgetStatus = BorderStatus.Unknown;
            this.burninEnabledCheckBox.CheckChangedEvent += this.OnBurnInEnabledCheckChanged;
            // 
            // burninLevelLabel
            // 
            this.burninLevelLabel.AutoSize = false;
            this.burninLevelLabel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.burninLevelLabel.Dock = DockStyle.Fill;
            this.burninLevelLabel.Font = new System.Drawing.Font("MetaOT-Norm", 7.2F);
            this.burninLevelLabel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.burninLevelLabel.Location = new System.Drawing.Point(10, 119);
            this.burninLevelLabel.Name = "";
            this.burninLevelLabel.Size = new System.Drawing.Size(37, 119);
            this.burninLevelLabel.TabIndex = 3;
            this.burninLevelLabel.Text = "";
            this.burninLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = false;
            this.label1.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("MetaOT-Norm", 7.2F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.label1.Location = new System.Drawing.Point(10, 103);
            this.label1.Name = "";
            this.label1.Size = new System.Drawing.Size(37, 119);
            this.label1.TabIndex = 125;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // defaultTimeCheckBox
            // 
            this.defaultTimeCheckBox.Checked = true;
            this.defaultTimeCheckBox.Dock = DockStyle.Fill;
            this.defaultTimeCheckBox.Font = new System.Drawing.Font("MetaOT-Norm", 7.2F);
            this.defaultTimeCheckBox.LabelText = "";
            this.defaultTimeCheckBox.Location = new System.Drawing.Point(325, 181);
            this.defaultTimeCheckBox.Name = "";
            this.defaultTimeCheckBox.Size = new System.Drawing.Size(640, 83);
            this.defaultTimeCheckBox.TabIndex = 86;
            this.defaultTimeCheckBox.WidgetStatus = BorderStatus.Unknown;
            this.defaultTimeCheckBox.CheckChangedEvent += this.OnDefaultTimeCheckChanged;
            // 
            // defaultLevelCheckBox
            // 
            this.defaultLevelCheckBox.Checked = true;
            this.defaultLevelCheckBox.Dock = DockStyle.Fill;
            this.defaultLevelCheckBox.Font = new System.Drawing.Font("MetaOT-Norm", 7.2F);
            this.defaultLevelCheckBox.LabelText = "";
            this.defaultLevelCheckBox.Location = new System.Drawing.Point(325, 125);
            this.defaultLevelCheckBox.Name = "";
            this.defaultLevelCheckBox.Size = new System.Drawing.Size(640, 83);
            this.defaultLevelCheckBox.TabIndex = 7;
            this.defaultLevelCheckBox.WidgetStatus = BorderStatus.Unknown;
            this.defaultLevelCheckBox.CheckChangedEvent += this.OnDefaultLevelCheckChanged;
            // 
            // burninLevelSlider
            // 
            this.burninLevelSlider.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tableLayoutPanel2.SetColumnSpan(this.burninLevelSlider, 3);
            this.burninLevelSlider.Dock = DockStyle.Fill;
            this.burninLevelSlider.Location = new System.Drawing.Point(10, 269);
            this.burninLevelSlider.Maximum = 254;
            this.burninLevelSlider.Minimum = 1;
            this.burninLevelSlider.Name = "";
            this.burninLevelSlider.Size = new System.Drawing.Size(641, 184);
            this.burninLevelSlider.TabIndex = 127;
            this.burninLevelSlider.Unit = "";
            this.burninLevelSlider.Value = 1;
            this.burninLevelSlider.WidgetStatus = BorderStatus.Unknown;
            this.burninLevelSlider.ValueChangedEvent += this.OnBurnInLevelValueChanged;
            // 
            // burninTimeSlider
            // 
            this.burninTimeSlider.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tableLayoutPanel2.SetColumnSpan(this.burninTimeSlider, 3);
            this.burninTimeSlider.Dock = DockStyle.Fill;
            this.burninTimeSlider.Location = new System.Drawing.Point(10, 47);
            this.burninTimeSlider.Maximum = 380;
            this.burninTimeSlider.Name = "";
            this.burninTimeSlider.Size = new System.Drawing.Size(641, 184);
            this.burninTimeSlider.TabIndex = 126;
            this.burninTimeSlider.Unit = "";
            this.burninTimeSlider.Value = 1;
            this.burninTimeSlider.WidgetStatus = BorderStatus.Unknown;
            this.burninTimeSlider.ValueChangedEvent += this.OnBurnInTimeValueChanged;
            // 
            // ZentevikBurnInControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flickerFreePanel1);
            this.Name = "";
            this.Size = new System.Drawing.Size(639, 38);
            this.flickerFreePanel1.ResumeLayout(true);
            this.tableLayoutPanel2.ResumeLayout(true);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(true);
        }

        #endregion

#pragma warning disable 1591

        private FlickerFreePanel flickerFreePanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ZentevikCheckBox burninEnabledCheckBox;
        private ZentevikLabel burninLevelLabel;
        /// <summary>
        /// Its range is 1 to 254, set in InitializeComponent, and its Unit text is rewritten on
        /// value changes.
        /// </summary>
        private ZentevikSlider burninLevelSlider;
        private ZentevikLabel label1;
        /// <summary>
        /// Its Maximum is 380, and the designer value of 1 is replaced by 100 in the constructor.
        /// </summary>
        private ZentevikSlider burninTimeSlider;
        /// <summary>
        /// Starts checked, and its change handler updates the level slider's Enabled state.
        /// </summary>
        private ZentevikCheckBox defaultLevelCheckBox;
        private ZentevikCheckBox defaultTimeCheckBox;
    }
#pragma warning restore 1591
}
