/*
 * Holds an editable copy of the update type, read from Preferences when built and written back
 * only by SaveValueToPreferences.
 */
using wyDay.Controls;

namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class UpdatesPreferencesViewModel
    {
        private readonly Preferences _preferences;

        internal UpdatesPreferencesViewModel(Preferences preferences)
        {
            _preferences = preferences;
            UpdateType = _preferences.UpdateType;
        }

        internal UpdateType UpdateType { get; set; }

        internal void SaveValueToPreferences()
        {
            _preferences.UpdateType = UpdateType;
        }
    }
}
