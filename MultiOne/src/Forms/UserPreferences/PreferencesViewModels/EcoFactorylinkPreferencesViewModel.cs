/*
 * Keeps the stored cloud account state in step with IComponentCloud. Signed-in status is read from
 * the saved token. Sign-in stores the username, the converted password and the converted token,
 * then saves. Sign-out clears all three values, then saves. Preferences change only when the cloud
 * call reports success.
 */
using System.Threading.Tasks;
using ComponentCloud;

namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class EcoFactorylinkPreferencesViewModel
    {
        #region Attributes       
        private readonly PreferencesManager _preferences;
        private readonly IComponentCloud _componentCloud;
        #endregion

        #region Constructor/Destructor
        internal EcoFactorylinkPreferencesViewModel(PreferencesManager preferences,IComponentCloud componentCloud)
        {
            _preferences = preferences;    
            _componentCloud = componentCloud;        
        }

        #endregion

        #region Properties

        internal string Username => _preferences.Preferences.EcoUserName;

        #endregion

        #region Methods

        internal bool Signedin()
        {
            return !string.IsNullOrEmpty(_preferences.Preferences.EcoToken);
        }

        /// <summary>
        /// result.Key is the success flag and result.Value is the token that gets converted and
        /// stored. On failure nothing is written and false is returned.
        /// </summary>
        internal async Task<bool> SignIn(string username, string password)
        {
          var result = await _componentCloud.SignIn(username,password);
            if (result.Key)
            {
                _preferences.Preferences.EcoUserName = username;
                _preferences.Preferences.EcoPassword = _componentCloud.ConvertData(password, true);
                _preferences.Preferences.EcoToken = _componentCloud.ConvertData(result.Value, true);
                _preferences.SavePreferences();               
            }
            return result.Key;
        }

        /// <summary>
        /// If the cloud sign-out fails, the stored values stay as they were, so Signedin still
        /// returns true.
        /// </summary>
        internal bool SignOut()
        {
            if (_componentCloud.SignOut())
            {
                _preferences.Preferences.EcoUserName = string.Empty;
                _preferences.Preferences.EcoPassword = string.Empty;
                _preferences.Preferences.EcoToken = string.Empty;
                _preferences.SavePreferences();   
                return true;
            }
            return false;
        }

        #endregion
    }
}
