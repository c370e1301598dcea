/*
 * Owns the current Preferences object and stores it as an XML file in the application data folder,
 * falling back to defaults when the file is missing or unreadable. Loading and resetting replace
 * the Preferences instance, so callers must read Preferences again afterwards. Handlers attached
 * to the old instance's CommunicationModeChanged are not carried over. Saving raises
 * ProxyPreferenceChanged when ProxyChanged is set. The class also wraps the Windows
 * SetThreadExecutionState call to keep the system awake.
 */
using System;
using FileHandler.XML;
using LordeMex;

namespace MultiOne
{
    public class PreferencesManager
    {
        /// <summary>
        /// Never null: it starts as a new Preferences, and every load path ends with a non-null
        /// object.
        /// </summary>
        private Preferences _preferences;

        /// <summary>
        /// Flag values for SetThreadExecutionState: continuous keeps a state until it is changed,
        /// and system-required blocks sleep.
        /// </summary>
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        public PreferencesManager()
        {
            _preferences = new Preferences();
        }

        public event EventHandler ProxyPreferenceChanged;

        public Preferences Preferences
        {
            get { return _preferences; }
        }

        public void LoadPreferences()
        {
            string location = GetLocation();
            // Defaults are used in three cases: no file, an exception while loading, or a null
            // result.
            if (System.IO.File.Exists(location))
            {
                try
                {
                    _preferences = (Preferences)XMLHandler.Load(location, typeof(Preferences));
                }
                catch (Exception)
                {
                    // The user is warned, then the unreadable file is ignored in favour of
                    // defaults; the file itself is not changed here.
                    ZentevikMessageBox.Show(Strings.Error_UnableToLoadPreferences, Strings.WarningLabel);
                    SetDefaultPreferences();
                }

                // Covers a loader that returns null instead of throwing.
                if (_preferences == null)
                {
                    SetDefaultPreferences();
                }
            }
            else
            {
                SetDefaultPreferences();
            }
        }

        public void SavePreferences()
        {
            try
            {
                // The proxy event is raised only after the file write succeeds. An exception from
                // the write or from an event handler ends in the same warning.
                XMLHandler.SaveObjectToXml(GetLocation(), _preferences);

                // Event notifying user about proxy changes
                if (_preferences.ProxyChanged)
                {
                    InvokeProxyPreferenceChangd();
                }
            }
            catch
            {
                ZentevikMessageBox.Show(Strings.Error_UnableToSavePreferences, Strings.WarningLabel);
            }
        }

        public void SetDefaultPreferences()
        {
            // Create default
            _preferences = new Preferences();

            // Most of these repeat the Preferences initializers. Settings not listed, such as
            // CommunicationMode, ShowConnectionSettingsWindow and
            // ShowDiagnosticsExportCloseInformation, keep the values a new object gets.
            _preferences.ShowActiLumeConfigWarning = true;
            _preferences.ShowLampSelectionWarning = true;
            _preferences.ShowModeSelectorWindow = true;
            _preferences.ShowFirmwareUpdateCloseInformation = true;
            _preferences.ApplicationMode = MainForm.ApplicationMode.DriverFeatures;
            _preferences.UseCustomMbFile = false;
            _preferences.LastCustomMbFile = string.Empty;
            _preferences.AutomaticScan = false;
            _preferences.WriteAndVerify = true;
            _preferences.UpdateType = wyDay.Controls.UpdateType.OnlyCheck;
            _preferences.PlaySoundAfterFeatureRead = false;
            _preferences.PlaySoundAfterFeatureWrite = false;
            _preferences.PreventSleepMode = false;
            _preferences.ScanMethod = ScanMethod.ByShortAddress;
            _preferences.SaveDaliConfiguration = false;
            _preferences.ProxyEnabled = false;
            _preferences.ProxyAddress = string.Empty;
            _preferences.ProxyPort = null;
            _preferences.StartMaximized = false;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        public static extern uint SetThreadExecutionState(uint esFlags);

        public void UpdateThreadStateForSleepMode(bool reset)
        {
            // With reset, ES_CONTINUOUS alone clears an earlier system-required state. Otherwise
            // that state stays in force until the next reset call.
            if (reset)
            {
                SetThreadExecutionState(ES_CONTINUOUS);
            }
            else
            {
                // Prevents system off but not monitor off
                SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
            }
        }

        private string GetLocation()
        {
            // The file name comes from resources and is joined to the application data path.
            return System.IO.Path.Combine(Utility.AssemblyInfo.GetApplicationDataPath(), Properties.Resources.preferencesfile);
        }

        private void InvokeProxyPreferenceChangd()
        {
            ProxyPreferenceChanged?.Invoke(this, new EventArgs());
        }
    }
}
