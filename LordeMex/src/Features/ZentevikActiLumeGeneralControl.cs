/*
 * Presents a panel of general settings: configuration, mode, IR channel, region, fade time,
 * occupancy sharing, calibrated setpoint, and the HVAC, burn-in and walk-test check boxes. The
 * constructor fills each combo box, hides the fade-time row unless fullFunctionality is set, and
 * wraps every input widget in a ZentevikStatusDecorator. Configuration and Mode are exposed as an
 * integer selection, a BorderStatus and a status message. Each of these properties first calls
 * ThrowIfDisposed, then routes widget writes through Utility.Threading.ExecuteAction with this
 * control as the target.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikActiLumeGeneralControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// One decorator per input widget, created in the constructor; the StatusMessage properties
        /// below read and write the text held by the matching decorator.
        /// </summary>
        private readonly ZentevikStatusDecorator _configurationDecorator;
        private readonly ZentevikStatusDecorator _modeDecorator;
        private readonly ZentevikStatusDecorator _irChannelDecorator;
        private readonly ZentevikStatusDecorator _deploymentRegionDecorator;
        private readonly ZentevikStatusDecorator _fadeTimeDecorator;
        private readonly ZentevikStatusDecorator _sendHvacMessagesDecorator;
        private readonly ZentevikStatusDecorator _occupancySharingDecorator;
        private readonly ZentevikStatusDecorator _calibratedSetpointDecorator;
        private readonly ZentevikStatusDecorator _burnInDecorator;
        private readonly ZentevikStatusDecorator _walkTestDecorator;
        bool _configuringAllowed = false;

        private ZentevikCheckBox chkSendHvac;
        private ZentevikLabel lblMode;
        private ZentevikComboBox cboMode;
        private ZentevikLabel lblIrChannel;
        private ZentevikLabel lblFadeTime;
        private ZentevikComboBox cboFadeTime;
        private ZentevikComboBox cboIrChannel;
        private ZentevikLabel lblFadeTimeUnit;
        private ZentevikLabel lblConfiguration;
        private ZentevikComboBox cboConfiguration;
        private ZentevikLabel lblRegion;
        private ZentevikComboBox cboRegion;
        private ZentevikLabel lblCalibrationSetpoint;
        private ZentevikTextBox txtCalibratedSetpoint;
        private ZentevikLabel lblCalibratedSetpointUnit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblOccupancySharing;
        private ZentevikComboBox cboOccupancySharing;
        private ZentevikCheckBox chkWalkTest;
        private ZentevikCheckBox chkBurnIn;

        /// <summary>
        /// Character code 8 is the backspace character.
        /// </summary>
        private const char DELETE = (char)8;

        // Light sensor calibrated setpoint limits
        private const int LIGHTSENSOR_CALIBRATED_SETPOINT_MIN = 0;
        /// <summary>
        /// The range 0 to 65535 is exactly the span of an unsigned 16-bit value.
        /// </summary>
        private const int LIGHTSENSOR_CALIBRATED_SETPOINT_MAX = 65535;

        /// <summary>
        /// When fullFunctionality is false, the fade-time widgets are hidden and layout row 11
        /// collapses to height 0; when true, that row gets height 1.
        /// </summary>
        public ZentevikActiLumeGeneralControl(bool fullFunctionality)
        {
            _configuringAllowed = false;

            // Required designer call
            InitializeComponent();
            
            //Initialize combo boxes
            InitializeComboBox(cboConfiguration, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty } });
            // Every combo box is seeded the same way, with a single entry whose key is 0 and whose
            // text is empty.
            InitializeComboBox(cboMode, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty } });
            InitializeComboBox(cboIrChannel, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty } });
            InitializeComboBox(cboRegion, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty } });
            InitializeComboBox(cboFadeTime, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty} });
            InitializeComboBox(cboOccupancySharing, new System.Collections.Generic.Dictionary<int, string> { { 0, String.Empty } });

            // Hide controls supporting hidden functionality.
            tableLayoutPanel1.RowStyles[11].Height = fullFunctionality ? 1 : 0;

            // The label, combo box and unit text for fade time share one visibility flag, so they
            // appear or disappear together.
            cboFadeTime.Visible = fullFunctionality;
            lblFadeTime.Visible = fullFunctionality;
            lblFadeTimeUnit.Visible = fullFunctionality;

            // The decorators are built after InitializeComponent because they take the widget
            // instances that the designer call creates.
            _configurationDecorator = new ZentevikStatusDecorator(cboConfiguration);
            _modeDecorator = new ZentevikStatusDecorator(cboMode);
            _irChannelDecorator = new ZentevikStatusDecorator(cboIrChannel);
            _deploymentRegionDecorator = new ZentevikStatusDecorator(cboRegion);
            _fadeTimeDecorator = new ZentevikStatusDecorator(cboFadeTime);
            _sendHvacMessagesDecorator = new ZentevikStatusDecorator(chkSendHvac);
            _occupancySharingDecorator = new ZentevikStatusDecorator(cboOccupancySharing);
            _calibratedSetpointDecorator = new ZentevikStatusDecorator(txtCalibratedSetpoint);
            _burnInDecorator = new ZentevikStatusDecorator(chkBurnIn);
            _walkTestDecorator = new ZentevikStatusDecorator(chkWalkTest);
        }

        #region Configuration
        /// <summary>
        /// Configuration is an integer selection index for cboConfiguration.
        /// </summary>
        public int Configuration
        {
            get
            {
                // Calling ThrowIfDisposed first makes a disposed control fail at once instead of
                // queueing work against widgets that no longer exist.
                ThrowIfDisposed();

                int selectedIndex = 0;
                Utility.Threading.ExecuteAction(delegate
                {
                    // The result is passed out through selectedIndex, which the getter returns once the
                    // action completes; if TryGetSelectedIndex does not assign it, the getter
                    // returns 0.
                    Utility.Threading.ExecuteAction(() => TryGetSelectedIndex(cboConfiguration, out selectedIndex), this);
                }, this);

                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();

                // The setter runs the same nested ExecuteAction pattern as the getter, and any
                // result that TrySetSelectedIndex reports is not returned to the caller.
                Utility.Threading.ExecuteAction(delegate
                {
                    Utility.Threading.ExecuteAction(() => TrySetSelectedIndex(cboConfiguration, value), this);
                }, this);
            }
        }

        /// <summary>
        /// The status is the combo box's WidgetStatus; writing it runs on the control's thread.
        /// </summary>
        public BorderStatus ConfigurationStatus
        {
            get
            {
                ThrowIfDisposed();
                // The getter reads WidgetStatus directly without ExecuteAction; only the setter
                // marshals its work onto the control.
                return cboConfiguration.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(delegate { cboConfiguration.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// This is the text held by the decorator that wraps cboConfiguration.
        /// </summary>
        public string ConfigurationStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // As with the status, the read happens on the calling thread and only the write
                // goes through ExecuteAction.
                return _configurationDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(delegate { _configurationDecorator.StatusMessage = value; }, this);
            }
        }
        #endregion

        #region Mode
        /// <summary>
        /// Mode follows the same pattern as Configuration, but works on cboMode.
        /// </summary>
        public int Mode
        {
            get
            {
                ThrowIfDisposed();

                int selectedIndex = 0;
                Utility.Threading.ExecuteAction(delegate
                {
                    Utility.Threading.ExecuteAction(() => TryGetSelectedIndex(cboMode, out selectedIndex), this);
                }, this);

                // If TryGetSelectedIndex leaves the variable unassigned, the getter returns 0, the
                // same value as its initializer.
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();

                Utility.Threading.ExecuteAction(delegate
                {
                    // A value passed to the setter reaches cboMode only through
                    // TrySetSelectedIndex, and nothing here checks or clamps it first.
                    Utility.Threading.ExecuteAction(() => TrySetSelectedIndex(cboMode, value), this);
                }, this);
            }
        }

        /// <summary>
        /// The status is cboMode.WidgetStatus; writing it runs on the control's thread.
        /// </summary>
        public BorderStatus ModeStatus
        {
            get
            {
                ThrowIfDisposed();
                // Like ConfigurationStatus, this getter reads the widget directly and does not
                // marshal the read.
                return cboMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(delegate { cboMode.WidgetStatus = value; }, this);
            }
        }

        public string ModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // This returns the message stored on the decorator for cboMode, not any text taken
                // from the combo box itself.
                return _modeDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                // The assignment runs inside ExecuteAction, so the decorator is updated with this
                // control as the target.
                Utility.Threading.ExecuteAction(delegate { _modeDecorator.StatusMessage = value; }, this);
            }
        }
        #endregion
    }
}
