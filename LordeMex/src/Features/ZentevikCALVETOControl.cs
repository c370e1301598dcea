/*
 * A Windows Forms user control that wraps one slider in a table layout and exposes the slider's
 * range, unit, value and status as its own properties. The range, unit, mode and flag setters
 * store the new value, copy it to the slider where the slider has a matching property, and then
 * pass ApplyConfiguration to Threading.ExecuteAction to recompute the slider's enabled state from
 * the current mode and flags. The slider's value changes are relayed as ValueChanged unless events
 * are suspended. Each public member first calls CheckObjectState, so any use after disposal throws
 * ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Utility;
using System.Windows.Forms;
using Languages;

namespace LordeMex.Features
{
	[ComVisible(false)]
    public class ZentevikCALVETOControl : UserControl
    {
        /// <summary>
        /// Raised from the slider's ValueChangedEvent through OnCALVETOValueChanged, with this
        /// control as sender rather than the slider.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// Raised only through OnCALVETOFeatureEnabledChanged; setting FeatureEnabled or
        /// ShowEnabled does not raise it.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// In Enable mode FeatureEnabled mirrors _showEnabled and can be written; in ExternalRSet
        /// mode FeatureEnabled always reads true and writing it throws.
        /// </summary>
        public enum CALVETOEnablingMode
        {
            Enable,
            ExternalRSet
        }

        [Category("Appearance")]
        [Description("BackColor")]
        public override System.Drawing.Color BackColor
        {
            // Only the getter is overridden, so assignments such as the designer's White still
            // reach the base setter, but reads always return the scheme's background color.
            get
            {
                CheckObjectState();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        [Category("Behavior")]
        [Description("Minimum")]
        [DefaultValue(0)]
        public int Minimum
        {
            get
            {
                CheckObjectState();
                return (_minimum);
            }
            set
            {
                CheckObjectState();
                // Assigning the current value is a no-op: with _minimum at 0, setting 0 neither
                // touches the slider nor queues ApplyConfiguration.
                if (_minimum != value)
                {
                    _minimum = value;
                    // The slider keeps its own copy of the bound; this field only backs the
                    // getter.
                    aplslrValue.Minimum = _minimum;

                    // ApplyConfiguration does not read the range; it runs here so that every
                    // setting change reapplies the enabled state in one place.
                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        [Category("Behavior")]
        [Description("Maximum")]
        [DefaultValue(2500)]
        public int Maximum
        {
            get
            {
                CheckObjectState();
                return (_maximum);
            }
            set
            {
                CheckObjectState();
                if (_maximum != value)
                {
                    _maximum = value;
                    // Minimum and Maximum are stored independently, and this setter does not
                    // compare the new value with Minimum.
                    aplslrValue.Maximum = _maximum;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        [Category("Behavior")]
        [Description("Unit")]
        [DefaultValue("W")]
        public string Unit
        {
            get
            {
                CheckObjectState();
                return (_unit);
            }
            set
            {
                CheckObjectState();
                if (_unit != value)
                {
                    _unit = value;
                    aplslrValue.Unit = _unit;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        /// <summary>
        /// DefaultValue(true) is not an CALVETOEnablingMode value; the field itself starts at Enable,
        /// the first member.
        /// </summary>
        [Category("Behavior")]
        [Description("How to enable or disable this feature")]
        [DefaultValue(true)]
        public CALVETOEnablingMode EnablingMode
        {
            get
            {
                CheckObjectState();
                return (_enablingMode);
            }
            set
            {
                CheckObjectState();
                // Leaving Enable mode with _showEnabled false leaves the slider disabled, because
                // the ExternalRSet branch of ApplyConfiguration never sets the slider's Enabled.
                if (_enablingMode != value)
                {
                    _enablingMode = value;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        [Category("Behavior")]
        [Description("Show enabled")]
        [DefaultValue(true)]
        public bool ShowEnabled
        {
            get
            {
                CheckObjectState();
                return (_showEnabled);
            }
            set
            {
                CheckObjectState();
                if (_showEnabled != value)
                {
                    // ShowEnabled and FeatureEnabled share this field, so in Enable mode the two
                    // properties always agree.
                    _showEnabled = value;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        [Category("Behavior")]
        [Description("Configuring allowed")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                CheckObjectState();
                return (_configuringAllowed);
            }
            set
            {
                CheckObjectState();
                if (_configuringAllowed != value)
                {
                    // This flag, like EnablingAllowed, only adds tooltip text in
                    // ApplyConfiguration and never changes the slider's Enabled.
                    _configuringAllowed = value;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        [Category("Behavior")]
        [Description("Enabling allowed")]
        [DefaultValue(true)]
        public bool EnablingAllowed
        {
            get
            {
                CheckObjectState();
                return (_enablingAllowed);
            }
            set
            {
                CheckObjectState();
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
            }
        }

        public bool FeatureEnabled
        {
            get
            {
                CheckObjectState();
                // For example, in ExternalRSet mode with _showEnabled false, this getter still
                // returns true.
                return (EnablingMode == CALVETOEnablingMode.Enable) ? _showEnabled : true;
            }
            set
            {
                CheckObjectState();
                // Unlike ShowEnabled, this setter does no change check, so ApplyConfiguration is
                // queued even when the value is the same.
                if (EnablingMode == CALVETOEnablingMode.Enable)
                {
                    _showEnabled = value;

                    Threading.ExecuteAction(ApplyConfiguration, this);
                }
                else
                {
                    // The state is controlled from outside in ExternalRSet mode, so a local write
                    // is rejected.
                    throw new InvalidOperationException();
                }
            }
        }

        public int Value
        {
            get
            {
                CheckObjectState();
                // The slider owns the value, and this control keeps no copy of it.
                return (aplslrValue.Value);
            }
            set
            {
                CheckObjectState();
                Threading.ExecuteAction(() => { aplslrValue.Value = value; }, this);
            }
        }

        public BorderStatus ValueStatus
        {
            get
            {
                CheckObjectState();
                // The status is stored on the slider and read back from it.
                return (aplslrValue.WidgetStatus);
            }
            set
            {
                CheckObjectState();
                Threading.ExecuteAction(() => { aplslrValue.WidgetStatus = value; }, this);
            }
        }

        public string ValueStatusMessage
        {
            get
            {
                CheckObjectState();
                // The message is held by the decorator, not by the slider.
                return _valueStatusDecorator.StatusMessage;
            }
            set
            {
                CheckObjectState();
                Threading.ExecuteAction(() => { _valueStatusDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Owned by this control and released in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _valueStatusDecorator;

        public void SuspendEvents()
        {
            CheckObjectState();
            // Events raised while suspended are dropped, not queued, and nothing counts nesting,
            // so one ResumeEvents ends any number of SuspendEvents calls.
            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            CheckObjectState();
            _suspendEvents = false;
        }

        protected override void Dispose(bool disposing)
        {
            // The decorator is released before the base control disposes its child controls.
            _valueStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void ApplyConfiguration()
        {
            // Text is appended in a fixed order: the enabling-denied message, then the
            // configuring-denied message.
            var toolTipString = string.Empty;
            switch (EnablingMode)
            {
                case CALVETOEnablingMode.Enable:
                    // FeatureEnabled resolves to _showEnabled in this branch.
                    aplslrValue.Enabled = FeatureEnabled;
                    if (!_enablingAllowed)
                        toolTipString += ZentevikUIElementsStrings.TooltipStringEnablingDenied;
                    if (!_configuringAllowed)
                        toolTipString += ZentevikUIElementsStrings.TooltipStringConfiguringDenied;
                    break;
                case CALVETOEnablingMode.ExternalRSet:
                    // Replaces rather than appends, so the two denial flags have no effect in this
                    // mode.
                    toolTipString = ZentevikUIElementsStrings.TooltipStringExternalRSet;
                    break;
            }
        }

        private void CheckObjectState()
        {
            // Shared guard behind every public member.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void calvetoFeatureEnabled_ChangedEvent(object sender, EventArgs e)
        {
            OnCALVETOFeatureEnabledChanged();
        }

        /// <summary>
        /// Wired to the slider in InitializeComponent.
        /// </summary>
        private void aplslrValue_ValueChangedEvent(object sender, EventArgs e)
        {
            OnCALVETOValueChanged();
        }

        private void OnCALVETOValueChanged()
        {
            // The suspend check comes before the handler lookup, so subscribers get nothing while
            // suspended.
            if (_suspendEvents)
            {
                return;
            }

            // The delegate is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnCALVETOFeatureEnabledChanged()
        {
            if (_suspendEvents)
            {
                return;
            }

            var handler = FeatureEnabledChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private int _minimum;
        private int _maximum;
        private string _unit;
        private CALVETOEnablingMode _enablingMode;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        private bool _showEnabled;
        /// <summary>
        /// A single flag gates both ValueChanged and FeatureEnabledChanged.
        /// </summary>
        private bool _suspendEvents;


        #region Windows Form Designer generated code

        /// <summary>
        /// Single-cell layout whose only child is the slider, spanning all three columns.
        /// </summary>
        private TableLayoutPanel tlpCalveto;
        /// <summary>
        /// The control's only input; its ValueChangedEvent feeds OnCALVETOValueChanged.
        /// </summary>
        private ZentevikSlider aplslrValue;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpCalveto = new System.Windows.Forms.TableLayoutPanel();
            this.aplslrValue = new ZentevikSlider();
            this.tlpCalveto.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpCalveto
            // 
            this.tlpCalveto.ColumnCount = 3;
            this.tlpCalveto.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCalveto.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCalveto.Controls.Add(this.aplslrValue, 2, 0);
            this.tlpCalveto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCalveto.Location = new System.Drawing.Point(2, 2);
            this.tlpCalveto.Name = "tlpCalveto";
            this.tlpCalveto.RowCount = 1;
            this.tlpCalveto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCalveto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCalveto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCalveto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCalveto.Size = new System.Drawing.Size(178, 29);
            this.tlpCalveto.TabIndex = 2;
            // 
            // aplslrValue
            // 
            this.aplslrValue.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tlpCalveto.SetColumnSpan(this.aplslrValue, 3);
            this.aplslrValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aplslrValue.Location = new System.Drawing.Point(10, 125);
            this.aplslrValue.Name = "aplslrValue";
            this.aplslrValue.Size = new System.Drawing.Size(179, 164);
            this.aplslrValue.TabIndex = 2;
            this.aplslrValue.Unit = "mmHg";
            this.aplslrValue.WidgetStatus = BorderStatus.None;
            this.aplslrValue.ValueChangedEvent += new System.EventHandler(this.aplslrValue_ValueChangedEvent);
            // 
            // ZentevikCALVETOControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpCalveto);
            this.Name = "ZentevikCALVETOControl";
            this.Size = new System.Drawing.Size(178, 29);
            this.tlpCalveto.ResumeLayout(false);
            this.tlpCalveto.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
