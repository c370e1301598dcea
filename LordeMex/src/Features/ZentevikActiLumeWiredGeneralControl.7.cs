/*
 * Exposes the General tab's settings as typed properties, so other code reads and writes them
 * without touching the controls directly. Each setting is a group of three members over one
 * widget: a value (an int for combo boxes, a bool for check boxes), a BorderStatus shown on that
 * widget, and a status message held by a matching decorator field. Windows Forms controls may only
 * be used on the thread that created them. For that reason, the value reads and writes and all
 * status writes go through the SafeCrossThreadCall method inherited from
 * ZentevikActiLumeParentControl. The ConfigureComboBoxes methods fill each combo box through
 * InitializeComboBox, and the matching int property then reads and sets its selection through
 * GetComboBoxValue and SetComboBoxValue.
 */
namespace LordeMex.Features
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    ///     General tab for Wired devices
    /// </summary>
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        
        #region Value

        /// <summary>
        /// The selected configuration of cboConfiguration, as the int that GetComboBoxValue
        /// produces; the list it picks from is loaded by ConfigureComboBoxes.
        /// </summary>
        public int Value
        {
            get
            {
                // The lambda assigns its result into this captured local, which is how the value
                // gets out of SafeCrossThreadCall; 0 is what gets returned if that assignment
                // never runs.
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboConfiguration));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboConfiguration, value)); }
        }

        /// <summary>
        /// Border state drawn on cboConfiguration. The getter reads WidgetStatus directly, while
        /// the setter goes through SafeCrossThreadCall.
        /// </summary>
        public BorderStatus ValueStatus
        {
            get { return cboConfiguration.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboConfiguration.WidgetStatus = value); }
        }

        /// <summary>
        /// Message text kept by _configurationDecorator. It sits beside ValueStatus, so a caller
        /// can set a border state and an explanation for the same field.
        /// </summary>
        public string ValueStatusMessage
        {
            get { return _configurationDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _configurationDecorator.StatusMessage = value); }
        }

        #endregion //Value
        
        #region Value2

        /// <summary>
        /// Same value, status and message pattern as Value, applied to cboMode and _modeDecorator;
        /// its list comes from ConfigureComboBoxes2.
        /// </summary>
        public int Value2
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboMode));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboMode, value)); }
        }

        public BorderStatus ValueStatus2
        {
            get { return cboMode.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboMode.WidgetStatus = value); }
        }

        public string ValueStatusMessage2
        {
            get { return _modeDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _modeDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value3

        /// <summary>
        /// Same pattern over cboIrChannel and _irChannelDecorator, loaded by ConfigureComboBoxes3.
        /// </summary>
        public int Value3
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboIrChannel));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboIrChannel, value)); }
        }

        public BorderStatus ValueStatus3
        {
            get { return cboIrChannel.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboIrChannel.WidgetStatus = value); }
        }

        public string ValueStatusMessage3
        {
            get { return _irChannelDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _irChannelDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value24

        /// <summary>
        /// Same pattern over cboRegion and _regionDecorator. The suffix of each property group
        /// matches the suffix of the ConfigureComboBoxes method that loads its combo box, here
        /// ConfigureComboBoxes24.
        /// </summary>
        public int Value24
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboRegion));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboRegion, value)); }
        }

        public BorderStatus ValueStatus24
        {
            get { return cboRegion.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboRegion.WidgetStatus = value); }
        }

        public string ValueStatusMessage24
        {
            get { return _regionDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _regionDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value33

        /// <summary>
        /// Same pattern over cboOccupancySharing and _occupancySharingDecorator, loaded by
        /// ConfigureComboBoxes33.
        /// </summary>
        public int Value33
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboOccupancySharing));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboOccupancySharing, value)); }
        }

        public BorderStatus ValueStatus33
        {
            get { return cboOccupancySharing.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboOccupancySharing.WidgetStatus = value); }
        }

        public string ValueStatusMessage33
        {
            get { return _occupancySharingDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _occupancySharingDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value35

        /// <summary>
        /// Check-box setting: the value is chkLocalDaylightSensing.Checked rather than a combo key,
        /// but it has the same status and message members as the combo settings.
        /// </summary>
        public bool Value35
        {
            get
            {
                // Same captured-local pattern as the combo getters, starting from false instead of
                // 0.
                bool isChecked = false;
                SafeCrossThreadCall(() => isChecked = chkLocalDaylightSensing.Checked);
                return isChecked;
            }
            set { SafeCrossThreadCall(() => chkLocalDaylightSensing.Checked = value); }
        }

        public BorderStatus ValueStatus35
        {
            get { return chkLocalDaylightSensing.WidgetStatus; }
            set { SafeCrossThreadCall(() => chkLocalDaylightSensing.WidgetStatus = value); }
        }

        public string ValueStatusMessage35
        {
            get { return _localDaylightSensingDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _localDaylightSensingDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value36

        /// <summary>
        /// Same check-box pattern over chkLocalPresenceSensing and _localPresenceSensingDecorator.
        /// </summary>
        public bool Value36
        {
            get
            {
                bool isChecked = false;
                SafeCrossThreadCall(() => isChecked = chkLocalPresenceSensing.Checked);
                return isChecked;
            }
            set { SafeCrossThreadCall(() => chkLocalPresenceSensing.Checked = value); }
        }

        public BorderStatus ValueStatus36
        {
            get { return chkLocalPresenceSensing.WidgetStatus; }
            set { SafeCrossThreadCall(() => chkLocalPresenceSensing.WidgetStatus = value); }
        }

        public string ValueStatusMessage36
        {
            get { return _localPresenceSensingDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _localPresenceSensingDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value37

        /// <summary>
        /// Combo pattern over cboPresenceSensorSensitivity and _presenceSensorSensitivityDecorator,
        /// loaded by ConfigureComboBoxes37.
        /// </summary>
        public int Value37
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboPresenceSensorSensitivity));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboPresenceSensorSensitivity, value)); }
        }

        public BorderStatus ValueStatus37
        {
            get { return cboPresenceSensorSensitivity.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboPresenceSensorSensitivity.WidgetStatus = value); }
        }

        public string ValueStatusMessage37
        {
            get { return _presenceSensorSensitivityDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _presenceSensorSensitivityDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value3D

        /// <summary>
        /// Combo pattern over cboNightModeHoldTime and _nightModeHoldTimeDecorator, loaded by
        /// ConfigureComboBoxes3D.
        /// </summary>
        public int Value3D
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboNightModeHoldTime));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboNightModeHoldTime, value)); }
        }

        public BorderStatus ValueStatus3D
        {
            get { return cboNightModeHoldTime.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboNightModeHoldTime.WidgetStatus = value); }
        }

        public string ValueStatusMessage3D
        {
            get { return _nightModeHoldTimeDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _nightModeHoldTimeDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value3E

        /// <summary>
        /// Combo pattern over cboNightModeBackgroundLevel and _nightModeBackgroundLevelDecorator,
        /// loaded by ConfigureComboBoxes3E.
        /// </summary>
        public int Value3E
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboNightModeBackgroundLevel));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboNightModeBackgroundLevel, value)); }
        }

        public BorderStatus ValueStatus3E
        {
            get { return cboNightModeBackgroundLevel.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboNightModeBackgroundLevel.WidgetStatus = value); }
        }

        public string ValueStatusMessage3E
        {
            get { return _nightModeBackgroundLevelDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _nightModeBackgroundLevelDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value3F

        /// <summary>
        /// Combo pattern over cboNightModeProlongTime and _nightModeProlongTimeDecorator, loaded by
        /// ConfigureComboBoxes3F.
        /// </summary>
        public int Value3F
        {
            get
            {
                int comboValue = 0;
                SafeCrossThreadCall(() => comboValue = GetComboBoxValue(cboNightModeProlongTime));
                return comboValue;
            }
            set { SafeCrossThreadCall(() => SetComboBoxValue(cboNightModeProlongTime, value)); }
        }

        public BorderStatus ValueStatus3F
        {
            get { return cboNightModeProlongTime.WidgetStatus; }
            set { SafeCrossThreadCall(() => cboNightModeProlongTime.WidgetStatus = value); }
        }

        public string ValueStatusMessage3F
        {
            get { return _nightModeProlongTimeDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _nightModeProlongTimeDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value49

        /// <summary>
        /// Check-box pattern over chkSendHvacMessages. Because a check box holds no list, this
        /// setting has no ConfigureComboBoxes counterpart.
        /// </summary>
        public bool Value49
        {
            get
            {
                bool isChecked = false;
                SafeCrossThreadCall(() => isChecked = chkSendHvacMessages.Checked);
                return isChecked;
            }
            set { SafeCrossThreadCall(() => chkSendHvacMessages.Checked = value); }
        }

        public BorderStatus ValueStatus49
        {
            get { return chkSendHvacMessages.WidgetStatus; }
            set { SafeCrossThreadCall(() => chkSendHvacMessages.WidgetStatus = value); }
        }

        public string ValueStatusMessage49
        {
            get { return _sendHvacMessagesDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _sendHvacMessagesDecorator.StatusMessage = value); }
        }

        #endregion

        #region Value4A
        
        /// <summary>
        /// Check-box pattern over chkDaliOccupancyReporting and _daliOccupancyReportingDecorator.
        /// </summary>
        public bool Value4A
        {
            get
            {
                bool isChecked = false;
                SafeCrossThreadCall(() => isChecked = chkDaliOccupancyReporting.Checked);
                return isChecked;
            }
            set { SafeCrossThreadCall(() => chkDaliOccupancyReporting.Checked = value); }
        }

        public BorderStatus ValueStatus4A
        {
            get { return chkDaliOccupancyReporting.WidgetStatus; }
            set { SafeCrossThreadCall(() => chkDaliOccupancyReporting.WidgetStatus = value); }
        }

        public string ValueStatusMessage4A
        {
            get { return _daliOccupancyReportingDecorator.StatusMessage; }
            set { SafeCrossThreadCall(() => _daliOccupancyReportingDecorator.StatusMessage = value); }
        }

        #endregion

        #region ValueA

        /// <summary>
        /// Calibrated setpoint stored as the text of a label. Unlike the other settings, it has no
        /// status or message members, so it can show a value but no border state.
        /// </summary>
        public int ValueA
        {
            get
            {
                int setpoint;
                // TryParse sets setpoint to 0 when the text is not an integer. So "1500" gives
                // 1500, while an empty or non-numeric label gives 0 with no exception. This read
                // is done directly, not inside SafeCrossThreadCall.
                int.TryParse(lblCalibratedSetpoint.Text, out setpoint);

                return setpoint;
            }
            set
            {
                // Invariant culture fixes the written format whatever the machine's regional
                // settings, so a value of -25 becomes the label text "-25".
                SafeCrossThreadCall(() => 
                    lblCalibratedSetpoint.Text = value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion //ValueA

        #region ConfigureComboBoxes

        /// <summary>
        /// Loads the entries of cboConfiguration, the list that Value later reads and selects from,
        /// by passing configurations to InitializeComboBox inside SafeCrossThreadCall.
        /// </summary>
        public void ConfigureComboBoxes(Dictionary<int, string> configurations)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboConfiguration, configurations);
            });
        }

        /// <summary>
        /// Same loading step for cboMode, which backs Value2. Each of these methods touches only
        /// its own combo box, so they do not depend on one another's order.
        /// </summary>
        public void ConfigureComboBoxes2(Dictionary<int, string> modes)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboMode, modes);
            });
        }

        /// <summary>
        /// Loads cboIrChannel, the list behind Value3.
        /// </summary>
        public void ConfigureComboBoxes3(Dictionary<int, string> irChannels)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboIrChannel, irChannels);
            });
        }

        /// <summary>
        /// Loads cboRegion, the list behind Value24.
        /// </summary>
        public void ConfigureComboBoxes24(Dictionary<int, string> regions)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboRegion, regions);
            });
        }

        /// <summary>
        /// Loads cboOccupancySharing, the list behind Value33.
        /// </summary>
        public void ConfigureComboBoxes33(Dictionary<int, string> occupancySharingValues)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboOccupancySharing, occupancySharingValues);
            });
        }
        
        /// <summary>
        /// Loads cboPresenceSensorSensitivity, the list behind Value37.
        /// </summary>
        public void ConfigureComboBoxes37(Dictionary<int, string> presenceSensorSensitivityValues)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboPresenceSensorSensitivity, presenceSensorSensitivityValues);
            });
        }

        /// <summary>
        /// Loads cboNightModeHoldTime, the list behind Value3D.
        /// </summary>
        public void ConfigureComboBoxes3D(Dictionary<int, string> nightModeHoldTimes)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboNightModeHoldTime, nightModeHoldTimes);
            });
        }

        /// <summary>
        /// Loads cboNightModeBackgroundLevel, the list behind Value3E.
        /// </summary>
        public void ConfigureComboBoxes3E(Dictionary<int, string> nightModeBackgroundLevels)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboNightModeBackgroundLevel, nightModeBackgroundLevels);
            });
        }

        /// <summary>
        /// Loads cboNightModeProlongTime, the list behind Value3F; like the other loaders, it runs
        /// InitializeComboBox inside SafeCrossThreadCall.
        /// </summary>
        public void ConfigureComboBoxes3F(Dictionary<int, string> nightModeProlongTimes)
        {
            SafeCrossThreadCall(() =>
            {
                InitializeComboBox(cboNightModeProlongTime, nightModeProlongTimes);
            });
        }

        #endregion //ConfigureComboBoxes
    }
}
