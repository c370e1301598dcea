/*
 * Builds a Windows Forms panel of combo boxes and check boxes, each wrapped in a status decorator.
 * The constructor reads a setting, builds the designer controls, gives every combo box one
 * placeholder entry, and then wraps each editable control in a ZentevikStatusDecorator. For
 * configuration and mode, the public properties expose the selected value, the border status and
 * the status message. Each accessor first calls ThrowIfDisposed. Most reads and all writes go
 * through Threading.ExecuteAction, with this control passed in.
 */
using System.Collections.Generic;

using Utility;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ZentevikActiLumeWiredGeneralControl class.
        /// </summary>
        public ZentevikActiLumeWiredGeneralControl()
        {
            // The setting is copied into a bool field once, so later changes to
            // Settings.Default.ConfigureActiLume do not reach an instance that already exists.
            _configuringAllowed = Settings.Default.ConfigureActiLume;

            InitializeComponent();

            // setup comboBoxes
            InitializeComboBox(cboConfiguration, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            // Each combo box starts with one entry, which maps WidgetConstants.NotSetValue to an
            // empty caption. Until real options are loaded, the only choice a box can show is
            // blank.
            InitializeComboBox(cboMode, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboIrChannel, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboRegion, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboOccupancySharing, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboPresenceSensorSensitivity, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboNightModeHoldTime, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboNightModeBackgroundLevel, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });
            InitializeComboBox(cboNightModeProlongTime, new Dictionary<int, string>() { { WidgetConstants.NotSetValue, string.Empty } });

            // setup status decorators
            _configurationDecorator = new ZentevikStatusDecorator(cboConfiguration);
            // Each decorator wraps a control field that is only used after InitializeComponent, so
            // this block must come after that call.
            _modeDecorator = new ZentevikStatusDecorator(cboMode);
            _irChannelDecorator = new ZentevikStatusDecorator(cboIrChannel);
            _regionDecorator = new ZentevikStatusDecorator(cboRegion);
            _occupancySharingDecorator = new ZentevikStatusDecorator(cboOccupancySharing);
            _localDaylightSensingDecorator = new ZentevikStatusDecorator(chkLocalDaylightSensing);
            _localPresenceSensingDecorator = new ZentevikStatusDecorator(chkLocalPresenceSensing);
            _presenceSensorSensitivityDecorator = new ZentevikStatusDecorator(cboPresenceSensorSensitivity);
            _nightModeHoldTimeDecorator = new ZentevikStatusDecorator(cboNightModeHoldTime);
            _nightModeBackgroundLevelDecorator = new ZentevikStatusDecorator(cboNightModeBackgroundLevel);
            _nightModeProlongTimeDecorator = new ZentevikStatusDecorator(cboNightModeProlongTime);
            _sendHvacMessagesDecorator = new ZentevikStatusDecorator(chkSendHvacMessages);
            _daliOccupancyReportingDecorator = new ZentevikStatusDecorator(chkDaliOccupancyReporting);
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Reads and writes the cboConfiguration selection as an int key, through GetComboBoxValue
        /// and SetComboBoxValue.
        /// </summary>
        public int Configuration
        {
            get
            {
                this.ThrowIfDisposed();

                // Seeded with Undefined because result is only assigned inside the lambda. If the
                // action never runs it, the getter returns Undefined rather than a stale value.
                int result = WidgetConstants.Undefined;

                Threading.ExecuteAction(() => result = GetComboBoxValue(cboConfiguration), this);

                return result;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => SetComboBoxValue(cboConfiguration, value), this);
            }
        }

        /// <summary>
        /// Border state of cboConfiguration. The getter reads WidgetStatus directly, while the
        /// setter assigns it through Threading.ExecuteAction.
        /// </summary>
        public BorderStatus ConfigurationStatus
        {
            get
            {
                this.ThrowIfDisposed();

                return cboConfiguration.WidgetStatus;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => cboConfiguration.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// The text is held by _configurationDecorator, not by the combo box. The getter returns
        /// the decorator's value directly, and the setter goes through Threading.ExecuteAction.
        /// </summary>
        public string ConfigurationStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();

                return _configurationDecorator.StatusMessage;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => _configurationDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Follows the same pattern as Configuration, but for cboMode. The result starts at
        /// Undefined and is replaced only when the lambda runs.
        /// </summary>
        public int Mode
        {
            get
            {
                this.ThrowIfDisposed();

                int result = WidgetConstants.Undefined;

                Threading.ExecuteAction(() => result = GetComboBoxValue(cboMode), this);

                return result;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => SetComboBoxValue(cboMode, value), this);
            }
        }

        /// <summary>
        /// Border state of cboMode. The getter reads it directly, and the setter assigns it through
        /// Threading.ExecuteAction.
        /// </summary>
        public BorderStatus ModeStatus
        {
            get
            {
                this.ThrowIfDisposed();

                return cboMode.WidgetStatus;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => cboMode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Stored on _modeDecorator. The setter goes through Threading.ExecuteAction, just like
        /// ConfigurationStatusMessage.
        /// </summary>
        public string ModeStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();

                return _modeDecorator.StatusMessage;
            }

            set
            {
                this.ThrowIfDisposed();

                Threading.ExecuteAction(() => _modeDecorator.StatusMessage = value, this);
            }
        }
        #endregion Public Properties

        #region Private Member Variables

        /// <summary>
        /// Each readonly decorator is assigned exactly once, in the constructor, and each wraps one
        /// combo box or check box of the same name.
        /// </summary>
        private readonly ZentevikStatusDecorator _configurationDecorator;

        private readonly ZentevikStatusDecorator _modeDecorator;

        private readonly ZentevikStatusDecorator _irChannelDecorator;

        private readonly ZentevikStatusDecorator _regionDecorator;

        private readonly ZentevikStatusDecorator _occupancySharingDecorator;

        private readonly ZentevikStatusDecorator _localDaylightSensingDecorator;

        private readonly ZentevikStatusDecorator _localPresenceSensingDecorator;

        private readonly ZentevikStatusDecorator _presenceSensorSensitivityDecorator;

        private readonly ZentevikStatusDecorator _nightModeHoldTimeDecorator;

        private readonly ZentevikStatusDecorator _nightModeBackgroundLevelDecorator;

        private readonly ZentevikStatusDecorator _nightModeProlongTimeDecorator;

        private readonly ZentevikStatusDecorator _sendHvacMessagesDecorator;

        private readonly ZentevikStatusDecorator _daliOccupancyReportingDecorator;

        /// <summary>
        /// Holds the ConfigureActiLume setting as it was at construction. It is written only in the
        /// constructor.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// These are control fields with no initializer. The constructor uses them only after
        /// calling InitializeComponent.
        /// </summary>
        private ZentevikComboBox cboMode;
        private ZentevikComboBox cboIrChannel;
        private ZentevikComboBox cboRegion;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private ZentevikComboBox cboConfiguration;
        private ZentevikComboBox cboOccupancySharing;
        private ZentevikCheckBox chkLocalDaylightSensing;
        private ZentevikCheckBox chkLocalPresenceSensing;
        private ZentevikComboBox cboPresenceSensorSensitivity;
        private ZentevikLabel lblCalibratedSetpoint;
        private ZentevikGroupBox gbNightMode;
        private System.Windows.Forms.TableLayoutPanel tlpNightMode;
        private ZentevikComboBox cboNightModeProlongTime;
        private ZentevikComboBox cboNightModeBackgroundLevel;
        private ZentevikComboBox cboNightModeHoldTime;
        private ZentevikGroupBox gbBms;
        private System.Windows.Forms.TableLayoutPanel tlpBms;
        private ZentevikCheckBox chkSendHvacMessages;
        private ZentevikCheckBox chkDaliOccupancyReporting;

        #endregion Private Member Variables
    }
}
