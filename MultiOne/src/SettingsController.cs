/*
 * Manages the communication-interface settings behind the settings view. It keeps two modes:
 * ModeBeingSelected is the pending choice, and SelectedMode is the one actually connected. It
 * reads the handler's settings for the pending mode, narrows DALI interfaces to DALI_BUSTER2
 * entries, merges a saved XML settings file from application data, and saves mode and settings
 * back. InitConnectionSettings must run first: it creates the USB listener, whose events call
 * Refresh. ConnectToProtocol disconnects the active protocol, hands the view's settings to the new
 * one, connects, commits the mode and raises Connected.
 */
namespace MultiOne
{
    using System;
    using System.IO;
    using System.Linq;
    using CommLayerInterface;
    using CommLayer;
    using FileHandler.XML;
    using MultiOne.Forms;
    using MultiOne.Properties;
    using Utility;

    internal class SettingsController
    {
        private readonly PreferencesManager _prefManager;
        private readonly ICommunicationManager _commManager;
        private readonly SettingsViewModel _viewModel;
        private readonly ApplicationState _state;
        /// <summary>
        /// Created in InitConnectionSettings and set to null in TerminateConnectionSettings.
        /// </summary>
        private UsbEventListener _usbEventListener;

        internal SettingsController(PreferencesManager prefMan, ICommunicationManager commMan, SettingsViewModel viewModel, ApplicationState state)
        {
            _state = state;
            _prefManager = prefMan;
            _commManager = commMan;
            _viewModel = viewModel;
            // Both modes start from the saved preference, so nothing is pending after
            // construction.
            _viewModel.SelectedMode = _prefManager.Preferences.CommunicationMode;
            _viewModel.ModeBeingSelected = _viewModel.SelectedMode;
        }

        /// <summary>
        /// Raised at the end of every ConnectToProtocol call, including after a firmware mismatch.
        /// </summary>
        internal event EventHandler Connected;
        /// <summary>
        /// True only after file settings were accepted and pushed to the handler. False when
        /// LoadSettings rejects them. Left unchanged when no file settings were read.
        /// </summary>
        internal bool SettingsLoaded { get; private set; }
        internal bool ForceFileSave { get; set; }

        /// <summary>
        /// Reports the status of the handler for the pending mode, not the connected one.
        /// </summary>
        internal ConnectionStatus ConnectionStatus
        {
            get
            {
                var commType = _prefManager.Preferences.ConvertToCommType(_viewModel.ModeBeingSelected);
                return _commManager.GetCommunicationHandler(commType).GetConnectionStatus();
            }
        }

        public void SetCommunicationSettings()
        {
            var commType = _prefManager.Preferences.ConvertToCommType(_viewModel.ModeBeingSelected);
            var handler = _commManager.GetCommunicationHandler(commType);
            // Null here means the handler threw IndexOutOfRangeException (see
            // GetCommunicationSettings). In that case the view keeps its previous settings.
            var settings = GetCommunicationSettings(handler);

            if (settings == null)
            {
                MultiOne.SettingsController.WriteLog("LogInterface", string.Format(" Setting is null. So either USB not connected or not identified." ,DateTime.Now));
            }
            else
            {
                if (ApplicationState.ApplicationType != ApplicationProfile.MultiOneLite)
                {
                    if (_viewModel.ModeBeingSelected == CommunicationMode.DALI)
                    {
                        if (settings != null)
                        {
                            if (settings.Groups[0] != null)
                            {
                                // Logs the first listed interface's first port value, or a
                                // not-found line when that value is null or empty.
                                if (settings.Groups[0].Values[0].Items[0].Items[0].Value != null && settings.Groups[0].Values[0].Items[0].Items[0].Value.ToString() != "")
                                {
                                    MultiOne.SettingsController.WriteLog("LogInterface", string.Format("{0} @ {1}", "Port for selectedInterface : " + settings.Groups[0].Values[0].Items[0].Items[0].Value.ToString(), DateTime.Now));
                                }
                                else if (settings.Groups[0].Values[0].Items[0].Items[0].Value == null || settings.Groups[0].Values[0].Items[0].Items[0].Value.ToString() == "")
                                {
                                    MultiOne.SettingsController.WriteLog("LogInterface", string.Format("{0} @ {1}", "Port for selectedInterface is not found. Either USB not connected or not identified.", DateTime.Now));
                                }
                            }
                        }

                        // Keeps only interfaces whose Value contains "DALI_BUSTER2". For example,
                        // three entries with one match become a one-element array and that entry
                        // is chosen. With no match the array is empty and ChosenValue becomes
                        // null.
                        settings.Groups[0].Values[0].Items =
                            settings.Groups[0].Values[0].Items
                                .Where(value => value.Value.Contains("DALI_BUSTER2")).ToArray();

                        settings.Groups[0].Values[0].ChosenValue = settings.Groups[0].Values[0].Items.FirstOrDefault();
                    }
                }
                _viewModel.CommunicationSettings = settings;
            }
        }

		/// <summary>
		/// Appends one line to the named file in the temp directory, creating the file if it is
		/// missing. Any exception is swallowed and reported as false, so logging never stops its
		/// caller.
		/// </summary>
		public static bool WriteLog(string strFileName, string strMessage)  
		{  
			try  
			{  
				string dir = Path.GetTempPath();  
				FileStream objFilestream = new FileStream(string.Format("{0}\\{1}", dir, strFileName), FileMode.Append, FileAccess.Write);  
				StreamWriter objStreamWriter = new StreamWriter(objFilestream);  
				objStreamWriter.WriteLine(strMessage);  
				objStreamWriter.Close();  
				objFilestream.Close();  
				return true;  
			}  
			catch(Exception)  
			{  
				return false;  
			}  
		}

        /// <summary>
        /// Loads the saved XML settings. On any failure, including a missing file, it falls back to
        /// the settings the view currently holds.
        /// </summary>
        public CommunicationSetting GetFileSettings()
        {
            CommunicationSetting settings;
            var file = GetLocation();
            try
            {
                settings = (CommunicationSetting)XMLHandler.Load(file, typeof(CommunicationSetting));
            }
            catch (Exception)
            {
                settings = _viewModel.CommunicationSettings;
            }
             
            return settings;
        }

        /// <summary>
        /// Reads the file only if it exists. An IOException and any other error show different
        /// non-fatal warnings and leave readSettings null.
        /// </summary>
        public void LoadSettingsFromFile()
        {
            CommunicationSetting readSettings = null;
            var viewSettings = _viewModel.CommunicationSettings;
            // Uses the connected mode, while LoadDefaultSettings below checks the pending one.
            var commType = _prefManager.Preferences.ConvertToCommType(_viewModel.SelectedMode);
            var file = GetLocation();
            if (File.Exists(file))
            {
                try
                {
                    readSettings = (CommunicationSetting)XMLHandler.Load(file, typeof(CommunicationSetting));
                }
                catch (IOException)
                {
                    _viewModel.InvokeConnectionError(Strings.Error_UnableToLoadConnectionSettings, Strings.WarningLabel, false);
                }
                catch (Exception)
                {
                    _viewModel.InvokeConnectionError(Strings.Error_ConnectionSettingsCorrupt, Strings.WarningLabel, false);
                }
            }

            // File values are merged into the view's settings only when both exist. With no
            // readable file, DALI defaults are applied instead, and nothing happens when the view
            // has no settings.
            if (viewSettings != null && readSettings != null)
            {
                if (viewSettings.LoadSettings(readSettings))
                {
                    // Accepted settings are pushed to the handler of the connected protocol.
                    _commManager.SwitchToProtocol(commType).SetCommunicationSettings(viewSettings);
                    SettingsLoaded = true;
                }
                else
                {
                    SettingsLoaded = false;
                }
            }
            else if (viewSettings != null)
            {
                LoadDefaultSettings();
            }
        }

        /// <summary>
        /// Order matters: handler settings fill the view first, the file is merged over them
        /// second, and the interface name is read from the result last.
        /// </summary>
        internal void InitConnectionSettings()
        {
            _usbEventListener = new UsbEventListener();
            _usbEventListener.CreateWindowHandle();
            _usbEventListener.UsbEvent += UsbEventListenerOnUsbEvent;
            SetCommunicationSettings();
            LoadSettingsFromFile();
            _state.SelectedInterface = GetInterfaceFromCommunicationSettings(_viewModel.CommunicationSettings);
        }

        /// <summary>
        /// Must follow InitConnectionSettings, since it dereferences the listener created there.
        /// </summary>
        internal void TerminateConnectionSettings()
        {
            _usbEventListener.UsbEvent -= UsbEventListenerOnUsbEvent;
            _usbEventListener = null;
        }

        /// <summary>
        /// Only records the pending choice. Nothing connects until ConnectToProtocol.
        /// </summary>
        internal void SetSelectedProtocol(CommunicationMode mode)
        {
            _viewModel.ModeBeingSelected = mode;
        }

        /// <summary>
        /// Runs on each USB event. It returns quietly when the handler's settings are unavailable.
        /// Otherwise it applies DALI defaults to the view's settings, whether or not the new
        /// settings were assigned.
        /// </summary>
        internal void Refresh()
        {
            var commType = _prefManager.Preferences.ConvertToCommType(_viewModel.ModeBeingSelected);
            var handler = _commManager.GetCommunicationHandler(commType);
            var settings = GetCommunicationSettings(handler);

            if (settings == null)
            {
                return;
            }

            if (settings.LoadSettings(settings))
            {
                _viewModel.CommunicationSettings = settings;
            }
            LoadDefaultSettings();
        }

        internal void ConnectToProtocol()
        {
            var currentProtocol = _prefManager.Preferences.ConvertToCommType(_viewModel.SelectedMode);
            var switchProtocol = _prefManager.Preferences.ConvertToCommType(_viewModel.ModeBeingSelected);

            // The interface name is recorded from the view's settings before switching protocols.
            _state.SelectedInterface = GetInterfaceFromCommunicationSettings(_viewModel.CommunicationSettings);
            // For ArtNet the first network node becomes selected and its children are cleared
            // before disconnecting.
            if (currentProtocol == CommLayerInterface.CommType.ArtNet && _commManager.GetNetworkLayout(currentProtocol).Root.Nodes.Any())
            {
                _commManager.GetNetworkLayout(currentProtocol).SelectedNode = _commManager.GetNetworkLayout(currentProtocol).Root.Nodes.First();
                _commManager.GetNetworkLayout(currentProtocol).Root.Nodes.First().ClearNodes();
            }
            // The current protocol is disconnected before the target handler receives the view's
            // settings and connects.
            _commManager.GetCommunicationHandler(currentProtocol).Disconnect();
            _commManager.GetCommunicationHandler(switchProtocol).Settings = _viewModel.CommunicationSettings;
            var status = _commManager.SwitchToProtocol(switchProtocol).Connect();

            // If the firmware is too old, an error showing the reported version is raised and the
            // new handler is disconnected. The mode is still committed and Connected still fires
            // below.
            if (status == InterfaceConnectionStatus.FirmwareVersionMissMatchTooLow)
            {
                string firmware = _commManager.SwitchToProtocol(switchProtocol).GetVersion();
                _viewModel.InvokeConnectionError(
                    string.Format(SettingsFormStrings.IncorrectFirmware, firmware),
                    SettingsFormStrings.IncorrectFirmwareTitle,
                    false
                );
                _commManager.GetCommunicationHandler(switchProtocol).Disconnect();
            }

            _viewModel.SelectedMode = _viewModel.ModeBeingSelected;
            InvokeConnected();
        }

        /// <summary>
        /// The mode preference is saved before the settings file. Only an IOException while writing
        /// the file is caught and turned into a warning.
        /// </summary>
        internal void Save()
        {
            _prefManager.Preferences.CommunicationMode = _viewModel.ModeBeingSelected;
            _prefManager.SavePreferences();
            SaveSettingsToFile();
        }

        /// <summary>
        /// Returns the chosen interface's Value, a fixed label for ZigBee, or empty when there is
        /// no group or no chosen value. Unlike the next two methods it expects non-null settings.
        /// </summary>
        internal string GetInterfaceFromCommunicationSettings(CommunicationSetting settings)
        {
            if (_viewModel.ModeBeingSelected == CommunicationMode.ZigBee)
            {
                return "Zigbee dongle";
            }

            if (settings.Groups.Length > 0 && settings.Groups[0] != null)
            {
                if (settings.Groups[0].Values != null && settings.Groups[0].Values[0].ChosenValue != null)
                {
                    return settings.Groups[0].Values[0].ChosenValue.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same path as GetInterfaceFromCommunicationSettings, but returns the chosen interface's
        /// Name and tolerates null settings.
        /// </summary>
        internal string GetInterfaceFromSettings(CommunicationSetting settings)
        {
            if(settings != null)
            {
                if (_viewModel.ModeBeingSelected == CommunicationMode.ZigBee)
                {
                    return "Zigbee dongle";
                }
                if (settings.Groups.Length > 0 && settings.Groups[0] != null)
                {
                    if (settings.Groups[0].Values != null && settings.Groups[0].Values[0].ChosenValue != null)
                    {
                        return settings.Groups[0].Values[0].ChosenValue.Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Follows three nested ChosenValue levels to the port's Name. When groups exist but that
        /// chain is incomplete, it logs a line and returns empty.
        /// </summary>
        internal string GetPortFromCommunicationSettings(CommunicationSetting settings)
        {
            if(settings != null)
            {
                if (_viewModel.ModeBeingSelected == CommunicationMode.ZigBee)
                {
                    return "Zigbee dongle";
                }
                if (settings.Groups.Length > 0)
                {
                    if (settings.Groups[0] != null)
                    {
                        if (settings.Groups[0].Values != null && settings.Groups[0].Values[0].ChosenValue != null)
                        {
                            if (settings.Groups[0].Values[0].ChosenValue.ChosenValue != null &&
                                settings.Groups[0].Values[0].ChosenValue.ChosenValue.ChosenValue != null)
                            {
                                return settings.Groups[0].Values[0].ChosenValue.ChosenValue.ChosenValue.Name;
                            }
                        }
                    }
                    MultiOne.SettingsController.WriteLog("LogInterface", string.Format(" Setting is null. So either USB not connected or not identified.", DateTime.Now));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes the port name at the same nested path in the view's settings. It does nothing
        /// when any level is missing.
        /// </summary>
        internal void SetPortToCommunicationSettings(string port)
        {
            if (_viewModel.CommunicationSettings.Groups.Length > 0)
            {
                if (_viewModel.CommunicationSettings.Groups[0] != null)
                {
                    if (_viewModel.CommunicationSettings.Groups[0].Values != null && _viewModel.CommunicationSettings.Groups[0].Values[0].ChosenValue != null)
                    {
                        if(_viewModel.CommunicationSettings.Groups[0].Values[0].ChosenValue.ChosenValue != null &&
                           _viewModel.CommunicationSettings.Groups[0].Values[0].ChosenValue.ChosenValue.ChosenValue != null)
                        {
                            _viewModel.CommunicationSettings.Groups[0].Values[0].ChosenValue.ChosenValue.ChosenValue.Name = port;
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// IndexOutOfRangeException from the handler is treated as too many interfaces: it is
        /// logged, an error is raised, and null is returned. Other exceptions propagate.
        /// </summary>
        private CommunicationSetting GetCommunicationSettings(ICommHandler handler)
        {
            CommunicationSetting setting = null;
            try
            {
                setting = handler.Settings;
            }
            catch (IndexOutOfRangeException)
            {
                MultiOne.SettingsController.WriteLog("LogInterface", string.Format("Not able to find handler settings in Get Communication Settings. ", DateTime.Now));
                _viewModel.InvokeConnectionError(Strings.Error_UnableToLoadConnectionSettingsTooManyInterfaces,
                    Strings.TooManyInterfaces, true);
            }
            return setting;
        }

        /// <summary>
        /// Only IOException is caught, so other serialization errors reach the caller.
        /// </summary>
        private void SaveSettingsToFile()
        {
            try
            {
                XMLHandler.SaveObjectToXml(GetLocation(), _viewModel.CommunicationSettings,
                    typeof(CommunicationSetting));
            }
            catch (IOException)
            {
                _viewModel.InvokeConnectionError(Strings.Error_UnableToSaveConnectionSettings, Strings.WarningLabel, false);
            }
        }

        /// <summary>
        /// Defaults exist only for DALI. Other modes are left unchanged.
        /// </summary>
        private void LoadDefaultSettings()
        {
            if (_viewModel.ModeBeingSelected == CommunicationMode.DALI)
            {
                LoadDefaultDaliSettings();
            }
        }

        /// <summary>
        /// The first item containing "DALI_BUSTER2" becomes the choice, or null when none
        /// matches.
        /// </summary>
        private void LoadDefaultDaliSettings()
        {
            var settings = _viewModel.CommunicationSettings;
            if (settings.Groups.Length != 0 && settings.Groups[0].Values.Length != 0)
            {
                var value = settings.Groups[0].Values[0];
                value.ChosenValue = value.Items.FirstOrDefault(x => x.Value.Contains("DALI_BUSTER2"));
            }

            // When the chosen DALI_BUSTER2 interface's first sub-item has exactly one port, that
            // port is selected automatically. With two or more ports, the choice is left as it is.
            if (settings.Groups.Length != 0 && settings.Groups[0].Values.Length != 0 && settings.Groups[0].Values[0].ChosenValue != null &&
                settings.Groups[0].Values[0].ChosenValue.Value.Contains("DALI_BUSTER2") &&
                settings.Groups[0].Values[0].ChosenValue.Items[0].Items.Length == 1)
            {
                settings.Groups[0].Values[0].ChosenValue.Items[0].ChosenValue = 
                    settings.Groups[0].Values[0].ChosenValue.Items[0].Items[0];
            }
        }

        /// <summary>
        /// The settings file lives under the unhashed application data path, beside the crash log.
        /// </summary>
        private string GetLocation() => Path.Combine(AssemblyInfo.GetApplicationDataPath(), Resources.daliSettingsFile);

        private void UsbEventListenerOnUsbEvent(object sender, EventArgs eventArgs)
        {
            Refresh();
        }

        private void InvokeConnected()
        {
            Connected?.Invoke(this, new EventArgs());
        }
    }
}
