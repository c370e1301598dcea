using System;
using LordeMex;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// The load specification control displays the settings and allows modifications of the Power Limit
    /// and Minimum Lamp Detection Dim Level from the SR-Bridge object and stores values in this control class.
    /// This control has to be wired to the object to see changes in hardware and to avoid gui inconsistence.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikSrBridgeLoadSpecificationControl : UserControl
    {
        /// <summary>
        /// Defines if configuring is allowed.
        /// </summary>
        private bool _configuringAllowed = true;

        /// <summary>
        /// The widget status decorator for Power Limit.
        /// </summary>
        private readonly ZentevikStatusDecorator _powerLimitStatusDecorator;

        /// <summary>
        /// The widget status decorator for Minimum Lamp Detection Dim Level
        /// </summary>
        private readonly ZentevikStatusDecorator _minDimLevelStatusDecorator;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikSrBridgeLoadSpecificationControl"/> class.
        /// </summary>
        public ZentevikSrBridgeLoadSpecificationControl()
            : base()
        {
            InitializeComponent();
            // The decorators wrap labels that InitializeComponent creates, so they have to be
            // built after it. Before that call the label fields are still null.
            _powerLimitStatusDecorator = new ZentevikStatusDecorator(this.lblPowerLimit);
            _minDimLevelStatusDecorator = new ZentevikStatusDecorator(this.lblMinimumLampDetectionDimLevel);
        }

        /// <summary>
        /// Occurs when [power limit changed].
        /// </summary>
        public event EventHandler PowerLimitChanged;

        /// <summary>
        /// Occurs when [minimum lamp detection dim level changed].
        /// </summary>
        public event EventHandler MinimumLampDetectionDimLevelChanged;

        /// <summary>
        /// Occurs when [feature enabled changed].
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the feature is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the feature is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool FeatureEnabled
        {
            get
            {
                // Every public accessor runs this check first. After disposal the accessor throws
                // ObjectDisposedException instead of reaching child controls that are already
                // disposed.
                ValidateObjectState();
                return chkEnabled.Checked;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => chkEnabled.Checked = value), this);
            }
        }
        public bool EnablingAllowed
        {
            get
            {
                ValidateObjectState();
                return _enablingAllowed;
            }
            set
            {
                ValidateObjectState();
                // UI work is dispatched only when the value really changes. The field starts
                // false, so assigning false before any true does nothing, and the checkbox keeps
                // the visibility the designer gave it.
                if (_enablingAllowed != value)
                {
                    // The field is set before dispatch because HandleEnablingAllowed and
                    // HandleConfiguringAllowed read the field, not the passed value.
                    _enablingAllowed = value;
                    Utility.Threading.ExecuteAction(new Action(HandleEnablingAllowed), this);
                }
            }
        }
        public bool MinimumLampDetectionDimLevelEnabled
        {
            get
            {
                ValidateObjectState();
                return _enablingFeature;
            }
            set
            {
                ValidateObjectState();
                // The same change-only rule applies here. The field starts false, so the dim level
                // label and slider stay visible until this is set true and then false.
                if (_enablingFeature != value)
                {
                    _enablingFeature = value;
                    Utility.Threading.ExecuteAction(new Action(HandleMinimumLampDetectionDimLevelEnabled), this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum lamp detection dim level.
        /// </summary>
        /// <value>
        /// The minimum lamp detection dim level.
        /// </value>
        public int MinimumLampDetectionDimLevel
        {
            get
            {
                ValidateObjectState();
                return sldMinimumLampDetectionDimLevel.Value;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => sldMinimumLampDetectionDimLevel.Value = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum lamp detection dim level status.
        /// </summary>
        /// <value>
        /// The minimum lamp detection dim level status.
        /// </value>
        public BorderStatus MinimumLampDetectionDimLevelStatus
        {
            get
            {
                ValidateObjectState();
                return sldMinimumLampDetectionDimLevel.WidgetStatus;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => sldMinimumLampDetectionDimLevel.WidgetStatus = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum lamp detection dim level status message.
        /// </summary>
        /// <value>
        /// The minimum lamp detection dim level status message.
        /// </value>
        public string MinimumLampDetectionDimLevelStatusMessage
        {
            get
            {
                ValidateObjectState();
                return _minDimLevelStatusDecorator.StatusMessage;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => _minDimLevelStatusDecorator.StatusMessage = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the power limit.
        /// </summary>
        /// <value>
        /// The power limit.
        /// </value>
        public int PowerLimit
        {
            get
            {
                ValidateObjectState();
                return sldPowerLimit.Value;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => sldPowerLimit.Value = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the Power Limit status.
        /// </summary>
        /// <value>
        /// The Power Limit status.
        /// </value>
        public BorderStatus PowerLimitStatus
        {
            get
            {
                ValidateObjectState();
                return sldPowerLimit.WidgetStatus;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => sldPowerLimit.WidgetStatus = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the Power Limit status message.
        /// </summary>
        /// <value>
        /// The Power Limit status message.
        /// </value>
        public string PowerLimitStatusMessage
        {
            get
            {
                ValidateObjectState();
                return _powerLimitStatusDecorator.StatusMessage;
            }
            set
            {
                ValidateObjectState();
                Utility.Threading.ExecuteAction(new Action(() => _powerLimitStatusDecorator.StatusMessage = value), this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum Power Limit value.
        /// </summary>
        /// <value>
        /// The minimum Power Limit.
        /// </value>
        public int MinimumPowerLimit
        {
            get
            {
                ValidateObjectState();
                return sldPowerLimit.Minimum;
            }
            set
            {
                ValidateObjectState();
                sldPowerLimit.Minimum = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum Power Limit value.
        /// </summary>
        /// <value>
        /// The maximum Power Limit.
        /// </value>
        public int MaximumPowerLimit
        {
            get
            {
                ValidateObjectState();
                return sldPowerLimit.Maximum;
            }
            set
            {
                ValidateObjectState();
                sldPowerLimit.Maximum = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum lamp detection dim level value.
        /// </summary>
        /// <value>
        /// The minimum lamp detection dim level value.
        /// </value>
        public int MinimumMinimumLampDetectionDimLevel
        {
            get
            {
                ValidateObjectState();
                return sldMinimumLampDetectionDimLevel.Minimum;
            }
            set
            {
                ValidateObjectState();
                sldMinimumLampDetectionDimLevel.Minimum = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum lamp detection dim level value.
        /// </summary>
        /// <value>
        /// The maximum lamp detection dim level.
        /// </value>
        public int MaximumMinimumLampDetectionDimLevel
        {
            get
            {
                ValidateObjectState();
                return sldMinimumLampDetectionDimLevel.Maximum;
            }
            set
            {
                ValidateObjectState();
                sldMinimumLampDetectionDimLevel.Maximum = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is available for configuration.
        /// </summary>
        /// <value>
        ///   <c>true</c> if available for configuration; otherwise, <c>false</c>.
        /// </value>
        public bool ConfiguringAllowed
        {
            get
            {
                ValidateObjectState();
                return _configuringAllowed;
            }
            set
            {
                ValidateObjectState();
                // The field starts true, matching the designer, which leaves both sliders enabled.
                // Assigning false first therefore disables the sliders.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(new Action(HandleConfiguringAllowed), this);
                }
            }
        }

        private bool _enablingAllowed;
        private bool _enablingFeature;
        #region - Overrides -

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are released first, while the labels they wrap still exist.
            // base.Dispose then disposes the child controls.
            _powerLimitStatusDecorator.Dispose();
            _minDimLevelStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        #endregion - Overrides -
        #region - Private -
        #region - Event handlers -
       
     
        private void ValidateObjectState()
        {
            if (this.IsDisposed)
                throw new ObjectDisposedException(this.GetType().Name);
        }

        /// <summary>
        /// Slider value changed, fire value changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void sldPowerLimit_ValueChangedEvent(object sender, EventArgs e)
        {
            OnPowerLimitChanged();
        }

        /// <summary>
        /// Handles the configuring allowed.
        /// </summary>
        private void HandleConfiguringAllowed()
        {
            // Checkbox visibility is refreshed here as well. Any change of ConfiguringAllowed
            // therefore also reapplies the current EnablingAllowed state.
            chkEnabled.Visible = _enablingAllowed;
            // sldPowerLimit.Enabled is also written by chkEnabled_CheckChangedEvent. Whichever of
            // the two ran last decides the slider's state.
            sldPowerLimit.Enabled = _configuringAllowed;
            sldMinimumLampDetectionDimLevel.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// Slider value changed, fire value changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void sldMinimumLampDetectionDimLevel_ValueChangedEvent(object sender, EventArgs e)
        {
            OnMinimumLampDetectionDimLevelChanged();
        }

        /// <summary>
        /// Called when [power limit changed].
        /// </summary>
        private void OnPowerLimitChanged()
        {
            // The delegate is copied to a local first. This stops an unsubscribe on another
            // thread, between the null check and the call, from leaving it null.
            EventHandler handler = PowerLimitChanged;

            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Called when [minimum lamp detection dim level changed].
        /// </summary>
        private void OnMinimumLampDetectionDimLevelChanged()
        {
            // Local copy for the same reason as in OnPowerLimitChanged.
            EventHandler handler = MinimumLampDetectionDimLevelChanged;

            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkEnabled control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            // Only the power limit slider follows the checkbox; the dim level slider answers to
            // ConfiguringAllowed alone. The slider is updated before the event is raised, so
            // handlers already see its new enabled state.
            sldPowerLimit.Enabled = chkEnabled.Checked && _configuringAllowed;
            OnFeatureEnabledChanged();
        }

        /// <summary>
        /// Called when [feature enabled changed].
        /// </summary>
        private void OnFeatureEnabledChanged()
        {
            // Local copy for the same reason as in OnPowerLimitChanged.
            EventHandler handler = FeatureEnabledChanged;

            if (handler != null)
                handler(this, new EventArgs());
        }
        private void HandleEnablingAllowed()
        {
            this.chkEnabled.Visible = _enablingAllowed;
        }
        private void HandleMinimumLampDetectionDimLevelEnabled()
        {
            // Label and slider are shown or hidden together, so the caption is never left without
            // its slider.
            this.lblMinimumLampDetectionDimLevel.Visible = _enablingFeature;
            this.sldMinimumLampDetectionDimLevel.Visible = _enablingFeature;
        }
        #endregion - Event handlers -
        #endregion - Private -
    }
}
