namespace LordeMex.Features
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// Control to show a single value slider widget in feature panel.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikSingleSliderControl : UserControl
    {
        /// <summary>
        /// Height of the table layout row.
        /// </summary>
        private const int DEFAULT_ROW_HEIGHT = 35;

        /// <summary>
        /// The value decorator for validation
        /// </summary>
        private readonly ZentevikStatusDecorator _valueDecorator;

        /// <summary>
        /// Flag to indicate if the feature is enabled.
        /// </summary>
        private bool _hasEnabled = true;

        /// <summary>
        /// Flag to indicate if the checkbox is enabled to be clicked.
        /// </summary>
        private bool _enablingAllowed = true;

        /// <summary>
        /// Flag to indicate if the slider is enabled to be changed.
        /// </summary>
        private bool _configuringAllowed = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikSingleSliderControl"/> class.
        /// </summary>
        public ZentevikSingleSliderControl()
        {
            this.InitializeComponent();
            this._valueDecorator = new ZentevikStatusDecorator(this.zentevikSlider);
        }

        #region events

        /// <summary>
        /// "Checked changed" event fired when the checkbox value changes.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// "Value changed" event fired when the slider value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region property

        /// <summary>
        /// Gets or sets a boolean value indicating whether the feature is enabled or not.
        /// </summary>
        /// <value>
        /// true if the CheckBox is checked; otherwise, false.
        /// </value>
        public bool FeatureEnabled
        {
            get
            {
                this.CheckDisposed();
                return this.chkEnabled.Checked;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this.chkEnabled.Checked = value, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [checkbox visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [check box] value visible; otherwise, <c>false</c>.
        /// </value>
        public bool HasEnabled
        {
            get
            {
                this.CheckDisposed();
                return this._hasEnabled;
            }

            set
            {
                this.CheckDisposed();
                this._hasEnabled = value;
                Threading.ExecuteAction(this.UpdatePropertyStates, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enabling of feature is allowed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabling is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool EnablingAllowed
        {
            get
            {
                this.CheckDisposed();
                return this._enablingAllowed;
            }

            set
            {
                this.CheckDisposed();
                if (this._enablingAllowed != value)
                {
                    this._enablingAllowed = value;
                    Threading.ExecuteAction(this.UpdatePropertyStates, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether configuring of feature is allowed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if configuring is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool ConfiguringAllowed
        {
            get
            {
                this.CheckDisposed();
                return this._configuringAllowed;
            }

            set
            {
                this.CheckDisposed();
                if (this._configuringAllowed != value)
                {
                    this._configuringAllowed = value;
                    Threading.ExecuteAction(this.UpdatePropertyStates, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public int MinValue
        {
            get
            {
                this.CheckDisposed();
                return this.zentevikSlider.Minimum;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this.zentevikSlider.Minimum = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public int MaxValue
        {
            get
            {
                this.CheckDisposed();
                return this.zentevikSlider.Maximum;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this.zentevikSlider.Maximum = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the value of current slider value.
        /// </summary>
        /// <value>current value.</value>
        public int Value
        {
            get
            {
                this.CheckDisposed();
                return this.zentevikSlider.Value;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this.zentevikSlider.Value = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the border status of labels and sliders
        /// </summary>
        /// <value>
        /// Border status of sliders and values
        /// </value>
        public BorderStatus ValueStatus
        {
            get
            {
                this.CheckDisposed();
                return this.zentevikSlider.WidgetStatus;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this.zentevikSlider.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets Validation Rule Messages
        /// </summary>
        /// <value>Validation rules Messages</value>
        public string ValueStatusMessage
        {
            get
            {
                this.CheckDisposed();
                return this._valueDecorator.StatusMessage;
            }

            set
            {
                this.CheckDisposed();
                Threading.ExecuteAction(() => this._valueDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the unit displayed on the slider.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit
        {
            get
            {
                this.CheckDisposed();
                return this.zentevikSlider.Unit;
            }

            set
            {
                this.CheckDisposed();
                this.zentevikSlider.Unit = value;
            }
        }

        #endregion

        /// <summary>
        /// Releases unmanagedResources and optionally releases the managedResources.
        /// </summary>
        /// <param name="disposing">true to release both managedResources and unmanagedResources; false to release only unmanagedResources.</param>
        protected override void Dispose(bool disposing)
        {
            this._valueDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Check disposal status, if true, throw exception.
        /// </summary>
        private void CheckDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Updates the property states from private.
        /// </summary>
        private void UpdatePropertyStates()
        {
            var value = this._hasEnabled;
            this.chkEnabled.Visible = value;

            this.tableLayoutPanel1.RowStyles[0].Height = value ? DEFAULT_ROW_HEIGHT : 0;
            this.chkEnabled.Enabled = this._enablingAllowed;
            this.zentevikSlider.Enabled = this._configuringAllowed;
        }

        #region Event Handlers

        /// <summary>
        /// event handler when check box changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">event args.</param>
        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            var eventArgs = this.FeatureEnabledChanged;
            if (eventArgs != null)
            {
                eventArgs(this, new EventArgs());
            }
        }

        /// <summary>
        /// event handler when slider value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">event args.</param>
        private void zentevikSlider_ValueChangedEvent(object sender, EventArgs e)
        {
            var eventArgs = this.ValueChanged;
            if (eventArgs != null)
            {
                eventArgs(this, new EventArgs());
            }
        }
        #endregion

        /// <summary>
        /// Initializes the UI designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnabled = new ZentevikCheckBox();
            this.zentevikSlider = new ZentevikSlider();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.zentevikSlider, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(583, 232);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = true;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkEnabled.LabelText = "Label";
            this.chkEnabled.Location = new System.Drawing.Point(10, 10);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new System.Drawing.Size(37, 83);
            this.chkEnabled.TabIndex = 1;
            this.chkEnabled.WidgetStatus = BorderStatus.Invalid;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.chkEnabled_CheckChangedEvent);
            // 
            // zentevikSlider
            // 
            this.zentevikSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.zentevikSlider, 2);
            this.zentevikSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikSlider.Location = new System.Drawing.Point(10, 125);
            this.zentevikSlider.Name = "zentevikSlider";
            this.zentevikSlider.Size = new System.Drawing.Size(600, 184);
            this.zentevikSlider.TabIndex = 0;
            this.zentevikSlider.Unit = "Unit";
            this.zentevikSlider.WidgetStatus = BorderStatus.Invalid;
            this.zentevikSlider.ValueChangedEvent += new System.EventHandler(this.zentevikSlider_ValueChangedEvent);
            // 
            // ZentevikSingleSliderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikSingleSliderControl";
            this.Size = new System.Drawing.Size(583, 232);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region private controls
        /// <summary>
        /// The TableLayoutPanel1.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// The zentevik controls.
        /// </summary>
        private ZentevikSlider zentevikSlider;

        /// <summary>
        /// The check box chk enabled.
        /// </summary>
        private ZentevikCheckBox chkEnabled;
        #endregion
    }
}
