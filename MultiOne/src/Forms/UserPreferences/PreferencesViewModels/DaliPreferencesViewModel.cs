/*
 * Holds editable copies of the DALI scan method and the configuration-saving flag. They are read
 * from the shared Preferences when the object is built and written back only by
 * SaveValueToPreferences.
 */
namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class DaliPreferencesViewModel
    {
        private readonly Preferences _preferences;

        internal DaliPreferencesViewModel(Preferences preferences)
        {
            _preferences = preferences;
            ScanMethod = preferences.ScanMethod;
            SaveDaliConfiguration = _preferences.SaveDaliConfiguration;
        }

        internal ScanMethod ScanMethod { get; set; }

        internal bool SaveDaliConfiguration { get; set; }

        internal void SaveValueToPreferences()
        {
            // Until this runs, edits stay in the view model and Preferences keeps its old values.
            _preferences.ScanMethod = ScanMethod;
            _preferences.SaveDaliConfiguration = SaveDaliConfiguration;
        }
    }
}
