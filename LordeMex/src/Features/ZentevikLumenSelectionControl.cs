using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    using System.ComponentModel;

    /// <summary>
    /// This component is a custom user control
    /// that enables the user to set the lumen control
    /// to either increase or enhance the standard lumen output of a luminaire
    /// To make use of this functionality, the lumencorrectionenabled check
    /// box must be enabled. This enables the user set values for 
    /// lumen level and luminaire output ratio
    /// The custom control also ensures that users are able to input only values
    /// which fit within the specified boundaries.
    /// When output from this component is required by a developer and when the 
    /// value has changed, then the LumenCorrectionEnabledChanged, 
    /// LuminaireOutputRatioChanged and LumenLevelChanged events should be subscribed to
    /// </summary>
    [ComVisible(false)]
    public class ZentevikLumenSelectionControl : UserControl
    {
        public event EventHandler LumenCorrectionEnabledChanged;
        public event EventHandler LumenLevelChanged;
        public event EventHandler LuminaireOutputRatioChanged;

        /// <summary>
        /// Raised when the lumen level slider reports that it corrected a value, separately from
        /// LumenLevelChanged.
        /// </summary>
        public event EventHandler LumenLevelValueCorrected;

        /// <summary>
        /// Default value set for the LuminaireOutputRatio
        /// </summary>
        private const int DEFAULT_LUMINAIRE_OUTPUT_RATIO = 100;

        /// <summary>
        /// The '%' unit 
        /// </summary>
        private const string UNIT_LUMINAIRE_OUTPUT_RATIO = "%";

        /// <summary>
        /// The unit symbol for Lumen Output
        /// </summary>
        private const string UNIT_LUMEN_LEVEL = "lm";

        /// <summary>
        /// This field is a ZentevikStatusDecorator for the LuminaireOutputSlider
        /// </summary>
        private readonly ZentevikStatusDecorator _luminaireOutputStatusDecorator;
        /// <summary>
        /// This field is a ZentevikStatusDecorator for the LumenLevelSlider
        /// </summary>
        private readonly ZentevikStatusDecorator _lumenLevelStatusDecorator;

        /// <summary>
        /// The configuring allowed
        /// </summary>
        private bool _configuringAllowed = true;

        public ZentevikLumenSelectionControl()
        {
            InitializeComponent();

            // Assigning this runs HandleLumenCorrectionEnabledChanged, so the ratio slider's
            // enabled state follows the checkbox before any value is written to it.
            LumenCorrectionEnabled = true;

            // This is the starting ratio while correction is enabled. Switching correction off
            // resets the ratio to DEFAULT_LUMINAIRE_OUTPUT_RATIO.
            LuminaireOutputRatio = 19;

            luminaireOutputRatioSlider.Unit = UNIT_LUMINAIRE_OUTPUT_RATIO;

            // The decorators are created after the units are set and hold the sliders for the
            // control's lifetime. They are readonly, so every status-message accessor below reads
            // and writes these same two objects.
            _luminaireOutputStatusDecorator =
                new ZentevikStatusDecorator(luminaireOutputRatioSlider);

            lumenLevelSlider.Unit = UNIT_LUMEN_LEVEL;

            _lumenLevelStatusDecorator =
                new ZentevikStatusDecorator(lumenLevelSlider);
        }

        #region Public properties

        /// <symmary>
        /// State of the status mesage decorator for the LuminaireOutputSlider
        /// Returns the status message attached to ZentevikLumenSelectionControl.LuminaireOutputSlider
        /// </symmary>
        public string LuminaireOutputStatusDecorator
        {
            // This reads the same decorator as LuminaireOutputRatioStatusMessage, so the two
            // properties always return the same text.
            get
            {
                ThrowExceptionIfDisposed();

                return _luminaireOutputStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => _luminaireOutputStatusDecorator.StatusMessage = value,
                    this);
            }
        }

        /// <symmary>
        /// State of the status mesage decorator for the LumenLevelSlider
        /// Returns the status message attached to ZentevikLumenSelectionControl.LumenLevelSlider
        /// </symmary>
        public string LumenLevelStatusDecorator
        {
            // This reads the same decorator as LumenLevelStatusMessage, so the two properties
            // always return the same text.
            get
            {
                ThrowExceptionIfDisposed();

                return _lumenLevelStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => _lumenLevelStatusDecorator.StatusMessage = value,
                    this);
            }
        }

        /// <summary> 
        /// Indicating the back color of the control
        /// </summary>
        [Description("BackColor")]
        [Category("Appearance")]
        public override Color BackColor
        {
            // Only a getter is overridden. The designer's assignment still reaches the base
            // setter, but reads always return the color-scheme background.
            get
            {
                ThrowExceptionIfDisposed();

                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        /// <summary> 
        /// Specify the minimum value of the LuminaireOutputRatio slider exposed by the ZentevikSlider widget
        /// </summary>
        [Description("MinimumLuminaireOutputRatio")]
        [DefaultValue(1)]
        [Category("Behavior")]
        public int MinimumLuminaireOutputRatio
        {
            get
            {
                ThrowExceptionIfDisposed();

                return luminaireOutputRatioSlider.Minimum;
            }
            set
            {
                ThrowExceptionIfDisposed();

                // The value is passed straight to the slider. Its ordering against
                // MaximumLuminaireOutputRatio is not checked here.
                luminaireOutputRatioSlider.Minimum = value;
            }
        }

        /// <summary> 
        /// Specify the maximum value of the LuminaireOutputRatio slider exposed by the ZentevikSlider widget
        /// </summary>
        [Description("MaximumLuminaireOutputRatio")]
        [DefaultValue(100)]
        [Category("Behavior")]
        public int MaximumLuminaireOutputRatio
        {
            get
            {
                ThrowExceptionIfDisposed();

                return luminaireOutputRatioSlider.Maximum;
            }
            set
            {
                ThrowExceptionIfDisposed();

                luminaireOutputRatioSlider.Maximum = value;
            }
        }

        /// <summary> 
        /// Specify the minimum value of the LumenLevel slider exposed by the ZentevikSlider widget
        /// </summary>
        [Description("MinimumLumenLevel")]
        [DefaultValue(500)]
        [Category("Behavior")]
        public int MinimumLumenLevel
        {
            get
            {
                ThrowExceptionIfDisposed();

                return lumenLevelSlider.Minimum;
            }
            set
            {
                ThrowExceptionIfDisposed();

                // The value is passed straight to the slider. Its ordering against
                // MaximumLumenLevel is not checked here.
                lumenLevelSlider.Minimum = value;
            }
        }

        /// <summary> 
        /// Gets or sets the step value of the LumenLevel slider exposed by the ZentevikSlider widget
        /// </summary>
        [Description("MultiplyFactor")]
        [DefaultValue(100)]
        [Category("Behavior")]
        public int StepSize
        {
            get
            {
                ThrowExceptionIfDisposed();

                // The step size is stored on the slider as MultiplyFactor. No other state is kept
                // here.
                return lumenLevelSlider.MultiplyFactor;
            }
            set
            {
                ThrowExceptionIfDisposed();

                lumenLevelSlider.MultiplyFactor = value;
            }
        }

        /// <symmary>
        /// Gets or sets the maximum value of the LumenLevel slider exposed by the ZentevikSlider widget
        /// </symmary>
        [Description("MaximumLumenLevel")]
        [DefaultValue(3000)]
        [Category("Behavior")]
        public int MaximumLumenLevel
        {
            get
            {
                ThrowExceptionIfDisposed();

                return lumenLevelSlider.Maximum;
            }
            set
            {
                ThrowExceptionIfDisposed();

                lumenLevelSlider.Maximum = value;
            }
        }

        /// <summary>
        /// Enable disable Luminaire Output Ratio slider
        /// </summary>
        [Description("Enable disable Luminaire Output Ratio slider")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool LumenCorrectionEnabled
        {
            get
            {
                ThrowExceptionIfDisposed();

                return lumenCorrectionEnabledCheckBox.Checked;
            }
            set
            {
                ThrowExceptionIfDisposed();

                lumenCorrectionEnabledCheckBox.Checked = value;

                // The handler is also run here, not only from the checkbox event, so the ratio
                // slider's enabled state and reset value are applied even when a caller sets this
                // property directly.
                Threading.ExecuteAction(HandleLumenCorrectionEnabledChanged, this);
            }
        }

        /// <summary>
        /// get or set whether control can be changed or not
        /// </summary>
        [Description("Configuring allowed")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowExceptionIfDisposed();

                return _configuringAllowed;
            }
            set
            {
                ThrowExceptionIfDisposed();

                // Assigning the current value again is ignored, so the child controls are not
                // rewritten needlessly.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;

                    Threading.ExecuteAction(HandleConfiguringAllowedChanged, this);
                }
            }
        }

        /// <summary>
        /// The Luminaire Output Ratio that user has selected
        /// </summary>
        public int LuminaireOutputRatio
        {
            get
            {
                ThrowExceptionIfDisposed();

                return luminaireOutputRatioSlider.Value;
            }
            set
            {
                ThrowExceptionIfDisposed();

                // The value is handed to the slider unchanged. Whether it is clamped to Minimum
                // and Maximum is up to the slider.
                Threading.ExecuteAction(
                    () => luminaireOutputRatioSlider.Value = value, this);
            }
        }

        /// <summary>
        /// The Lumen Level that the user has selected
        /// </summary>
        public int LumenLevel
        {
            get
            {
                ThrowExceptionIfDisposed();

                return lumenLevelSlider.Value;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() =>
                {
                    // Any correction of this value is left to the slider, which reports it through
                    // SliderValueCorrectedChangedEvent and so through LumenLevelValueCorrected.
                    lumenLevelSlider.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or Sets the status state of the LuminaireOutputSlider.
        /// </summary>
        public BorderStatus LuminaireOutputRatioStatus
        {
            get
            {
                ThrowExceptionIfDisposed();

                return luminaireOutputRatioSlider.WidgetStatus;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => { luminaireOutputRatioSlider.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status message for the LuminaireOutputSlider.
        /// </summary>
        public string LuminaireOutputRatioStatusMessage
        {
            get
            {
                ThrowExceptionIfDisposed();

                return _luminaireOutputStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => _luminaireOutputStatusDecorator.StatusMessage = value,
                    this);
            }
        }

        /// <summary>
        /// Gets or Sets the status state of the LumenLevelSlider
        /// </summary>
        public BorderStatus LumenLevelStatus
        {
            get
            {
                ThrowExceptionIfDisposed();

                return lumenLevelSlider.WidgetStatus;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => { lumenLevelSlider.WidgetStatus = value; }, this);
            }
        }

        /// <symmary>
        /// Gets or sets the status message for the LumenLevelSlider.
        /// </symmary>
        public string LumenLevelStatusMessage
        {
            get
            {
                ThrowExceptionIfDisposed();

                return _lumenLevelStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => _lumenLevelStatusDecorator.StatusMessage = value, this);
            }
        }

        #endregion

        /// <summary>
        /// Both decorators are disposed on every call, whatever the disposing flag, and before
        /// base.Dispose releases the sliders they wrap.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _lumenLevelStatusDecorator.Dispose();

            _luminaireOutputStatusDecorator.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Every public accessor calls this first, so use after disposal fails with
        /// ObjectDisposedException carrying the runtime type name instead of touching released
        /// child controls.
        /// </summary>
        private void ThrowExceptionIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #region Event handlers for child controls of this widget

        /// <summary>
        /// Handles the CheckChangedEvent event of the LumenCorrectionEnabledCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LumenCorrectionEnabledCheckBox_CheckChangedEvent(
            object sender, EventArgs e)
        {
            // The slider state is updated before the host is notified, so
            // LumenCorrectionEnabledChanged subscribers already see the enabled flag and any reset
            // ratio value.
            Threading.ExecuteAction(HandleLumenCorrectionEnabledChanged, this);

            OnLumenCorrectionEnabledChanged();
        }

        /// <summary>
        /// Handles the SliderValueCorrectedChanged event of the lumenLevelSlider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LumenLevelSlider_SliderValueCorrectedChanged(
            object sender, EventArgs e)
        {
            // This only forwards the notification. The corrected value is read back through
            // LumenLevel.
            OnLumenLevelValueCorrected();
        }

        /// <summary>
        /// Enables the LuminaireOutputRatio slider when lumen correction is enabled
        /// and resets its value when lumen correction is disabled
        /// </summary>
        private void HandleLumenCorrectionEnabledChanged()
        {
            luminaireOutputRatioSlider.Enabled = lumenCorrectionEnabledCheckBox.Checked;

            // Only unchecking resets the ratio. Checking it again keeps whatever value the slider
            // then holds.
            if (!lumenCorrectionEnabledCheckBox.Checked)
            {
                luminaireOutputRatioSlider.Value = DEFAULT_LUMINAIRE_OUTPUT_RATIO;
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the luminaireOutputRatioSlider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LuminaireOutputRatioSlider_ValueChanged(object sender, EventArgs e)
        {
            // This is raised for every slider value change, including the reset made when lumen
            // correction is switched off.
            OnLuminaireOutputRatioChanged();
        }

        /// <summary>
        /// Handles the ConfiguringChanged event.
        /// </summary>
        private void HandleConfiguringAllowedChanged()
        {
            // All three children get the same flag. This overwrites the ratio slider's enabled
            // state, which HandleLumenCorrectionEnabledChanged otherwise sets from the checkbox.
            lumenCorrectionEnabledCheckBox.Enabled = _configuringAllowed;
            luminaireOutputRatioSlider.Enabled = _configuringAllowed;
            lumenLevelSlider.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// Handles the LumenLevelValueChanged event of the _lumenLevelSlider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LumenLevelSlider_ValueChanged(object sender, EventArgs e)
        {
            OnLumenLevelChanged();
        }

        /// <summary>
        /// The null check means nothing is raised when no host has subscribed. Each raise gets a
        /// new EventArgs with this control as sender.
        /// </summary>
        private void OnLuminaireOutputRatioChanged()
        {
            if (LuminaireOutputRatioChanged != null)
            {
                LuminaireOutputRatioChanged(this, new EventArgs());
            }
        }

        private void OnLumenLevelChanged()
        {
            if (LumenLevelChanged != null)
            {
                LumenLevelChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// This is raised only from the checkbox event handler, not from the LumenCorrectionEnabled
        /// setter itself.
        /// </summary>
        private void OnLumenCorrectionEnabledChanged()
        {
            if (LumenCorrectionEnabledChanged != null)
            {
                LumenCorrectionEnabledChanged(this, new EventArgs());
            }
        }

        private void OnLumenLevelValueCorrected()
        {
            if (LumenLevelValueCorrected != null)
            {
                LumenLevelValueCorrected(this, new EventArgs());
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblLightOutputRatio = new LordeMex.ZentevikLabel();
            this.lblLumenOutput = new LordeMex.ZentevikLabel();
            this.lumenCorrectionEnabledCheckBox = new LordeMex.ZentevikCheckBox();
            this.luminaireOutputRatioSlider = new LordeMex.ZentevikSlider();
            this.lumenLevelSlider = new LordeMex.ZentevikSlider();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 83F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Controls.Add(this.lumenCorrectionEnabledCheckBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.luminaireOutputRatioSlider, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lumenLevelSlider, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblLightOutputRatio, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLumenOutput, 2, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(134, 426);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblLightOutputRatio
            // 
            this.lblLightOutputRatio.AutoSize = false;
            this.lblLightOutputRatio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblLightOutputRatio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLightOutputRatio.Font = new System.Drawing.Font("Arial Unicode MS", 2F);
            this.lblLightOutputRatio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblLightOutputRatio.Location = new System.Drawing.Point(11, 117);
            this.lblLightOutputRatio.Margin = new System.Windows.Forms.Padding(11);
            this.lblLightOutputRatio.Name = "lblLightOutputRatio";
            this.lblLightOutputRatio.Size = new System.Drawing.Size(287, 4);
            this.lblLightOutputRatio.TabIndex = 3;
            this.lblLightOutputRatio.Text = "ILLUMINANCE RATIO";
            this.lblLightOutputRatio.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLumenOutput
            // 
            this.lblLumenOutput.AutoSize = false;
            this.lblLumenOutput.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblLumenOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLumenOutput.Font = new System.Drawing.Font("Arial Unicode MS", 2F);
            this.lblLumenOutput.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblLumenOutput.Location = new System.Drawing.Point(11, 216);
            this.lblLumenOutput.Margin = new System.Windows.Forms.Padding(11);
            this.lblLumenOutput.Name = "lblLumenOutput";
            this.lblLumenOutput.Size = new System.Drawing.Size(287, 4);
            this.lblLumenOutput.TabIndex = 10;
            this.lblLumenOutput.Text = "LUMEN LEVEL";
            this.lblLumenOutput.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lumenCorrectionEnabledCheckBox
            // 
            this.lumenCorrectionEnabledCheckBox.Checked = true;
            this.lumenCorrectionEnabledCheckBox.ChildTag = null;
            this.tableLayoutPanel1.SetColumnSpan(this.lumenCorrectionEnabledCheckBox, 3);
            this.lumenCorrectionEnabledCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lumenCorrectionEnabledCheckBox.Font = new System.Drawing.Font("Arial Unicode MS", 2F);
            this.lumenCorrectionEnabledCheckBox.LabelText = "Lumen Correction";
            this.lumenCorrectionEnabledCheckBox.Location = new System.Drawing.Point(10, 10);
            this.lumenCorrectionEnabledCheckBox.Name = "lumenCorrectionEnabledCheckBox";
            this.lumenCorrectionEnabledCheckBox.ParentTag = null;
            this.lumenCorrectionEnabledCheckBox.Size = new System.Drawing.Size(316, 77);
            this.lumenCorrectionEnabledCheckBox.TabIndex = 2;
            this.lumenCorrectionEnabledCheckBox.WidgetStatus = LordeMex.BorderStatus.Enabled;
            this.lumenCorrectionEnabledCheckBox.CheckChangedEvent += new System.EventHandler(this.LumenCorrectionEnabledCheckBox_CheckChangedEvent);
            // 
            // luminaireOutputRatioSlider
            // 
            this.luminaireOutputRatioSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.luminaireOutputRatioSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.luminaireOutputRatioSlider.Location = new System.Drawing.Point(427, 117);
            this.luminaireOutputRatioSlider.Margin = new System.Windows.Forms.Padding(11);
            this.luminaireOutputRatioSlider.Name = "luminaireOutputRatioSlider";
            this.luminaireOutputRatioSlider.Size = new System.Drawing.Size(428, 4);
            this.luminaireOutputRatioSlider.TabIndex = 2;
            this.luminaireOutputRatioSlider.Unit = "%";
            this.luminaireOutputRatioSlider.WidgetStatus = LordeMex.BorderStatus.Enabled;
            this.luminaireOutputRatioSlider.ValueChangedEvent += new System.EventHandler(this.LuminaireOutputRatioSlider_ValueChanged);
            // 
            // lumenLevelSlider
            // 
            this.lumenLevelSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lumenLevelSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lumenLevelSlider.Location = new System.Drawing.Point(131, 153);
            this.lumenLevelSlider.Name = "lumenLevelSlider";
            this.lumenLevelSlider.Size = new System.Drawing.Size(429, 146);
            this.lumenLevelSlider.TabIndex = 0;
            this.lumenLevelSlider.Unit = "lm";
            this.lumenLevelSlider.WidgetStatus = LordeMex.BorderStatus.Enabled;
            this.lumenLevelSlider.ValueChangedEvent += new System.EventHandler(this.LumenLevelSlider_ValueChanged);
            this.lumenLevelSlider.SliderValueCorrectedChangedEvent += new System.EventHandler(this.LumenLevelSlider_SliderValueCorrectedChanged);
            // 
            // ZentevikLumenSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikLumenSelectionControl";
            this.Size = new System.Drawing.Size(134, 426);
            this.tableLayoutPanel1.ResumeLayout(true);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(true);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox lumenCorrectionEnabledCheckBox;
        private ZentevikSlider luminaireOutputRatioSlider;
        private ZentevikSlider lumenLevelSlider;
        private ZentevikLabel lblLightOutputRatio;
        private ZentevikLabel lblLumenOutput;
        #endregion
        #endregion
    }
}
