/*
 * Keeps a working copy of the general settings so they can be edited without touching Preferences.
 * The constructor copies each value in, the form changes the properties, and
 * SaveValueToPreferences copies them all back. Some properties have different names from the
 * Preferences members they mirror: ScanAutomatically maps to AutomaticScan, ShowModeSelector to
 * ShowModeSelectorWindow and PlaySoundAfterFeatureWritten to PlaySoundAfterFeatureWrite.
 */
namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class GeneralPreferencesViewModel
    {
        private readonly Preferences _preferences;

        internal GeneralPreferencesViewModel(Preferences preferences)
        {
            _preferences = preferences;
            ShowModeSelector = _preferences.ShowModeSelectorWindow;
            ScanAutomatically = _preferences.AutomaticScan;
            WriteAndVerify = _preferences.WriteAndVerify;
            PlaySoundAfterFeatureRead = _preferences.PlaySoundAfterFeatureRead;
            PlaySoundAfterFeatureWritten = _preferences.PlaySoundAfterFeatureWrite;
            PreventSleepMode = _preferences.PreventSleepMode;
            ShowConnectionSettingsWindow = _preferences.ShowConnectionSettingsWindow;
            StartMaximized = _preferences.StartMaximized;
        }

        internal bool ShowModeSelector { get; set; }

        internal bool ScanAutomatically { get; set; }

        internal bool WriteAndVerify { get; set; }

        internal bool PlaySoundAfterFeatureRead { get; set; }

        internal bool PlaySoundAfterFeatureWritten { get; set; }

        internal bool PreventSleepMode { get; set; }

        internal bool StartMaximized { get; set; }

        internal ShowConnectionSettings ShowConnectionSettingsWindow { get; set; }

        /// <summary>
        /// Unlike the other settings, these three warning flags are written straight to Preferences
        /// when this is called. They stay set even if SaveValueToPreferences is never called.
        /// </summary>
        internal void ReEnableWarnings()
        {
            _preferences.ShowActiLumeConfigWarning = true;
            _preferences.ShowLampSelectionWarning = true;
            _preferences.ShowFirmwareUpdateCloseInformation = true;
        }

        /// <summary>
        /// Overwrites every mirrored setting without comparing; nothing here records which values
        /// actually changed.
        /// </summary>
        internal void SaveValueToPreferences()
        {
            _preferences.ShowModeSelectorWindow = ShowModeSelector;
            _preferences.AutomaticScan = ScanAutomatically;
            _preferences.WriteAndVerify = WriteAndVerify;
            _preferences.PlaySoundAfterFeatureRead = PlaySoundAfterFeatureRead;
            _preferences.PlaySoundAfterFeatureWrite = PlaySoundAfterFeatureWritten;
            _preferences.PreventSleepMode = PreventSleepMode;
            _preferences.ShowConnectionSettingsWindow = ShowConnectionSettingsWindow;
            _preferences.StartMaximized = StartMaximized;
        }
    }
}
