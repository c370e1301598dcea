/*
 * Shows a proxy preferences view in a small dialog with OK and Cancel buttons. The constructor
 * wraps the given Preferences in a ProxyPreferencesViewModel and a ProxyPreferencesView, then
 * places that view in the auto-sizing panel. OK either reports invalid input or saves and closes.
 */
using System;
using System.Windows.Forms;
using Logging;
using MultiOne.Forms.UserPreferences;
using MultiOne.Forms.UserPreferences.PreferencesViewModels;
using MultiOne.Forms.UserPreferences.PreferencesViews;
using LordeMex;
namespace MultiOne.Forms
{
    public partial class ActivationFormProxySettings : Form
    {
        #region Constructors

        internal ActivationFormProxySettings(Preferences preferences, ILogging logger)
        {
            // Must run before the lines below, because it creates pnlControls, which the view is
            // added to.
            InitializeComponent();
            _proxyPreferencesViewModel = new ProxyPreferencesViewModel(preferences, logger, true);
            _proxyPreferencesView = new ProxyPreferencesView(_proxyPreferencesViewModel);
            pnlControls.Controls.Add(_proxyPreferencesView);
        }
        #endregion

        //lint -e{1775} suppress returning value through optional argument warning. This is matching the control design, and the result state should be deterministic
        protected override void Dispose(bool disposing)
        {
            // The view is detached from pnlControls before base.Dispose, so disposing the form's
            // controls no longer reaches it through the panel.
            if( null != _proxyPreferencesView )
            {
                if(pnlControls.Controls.Contains(_proxyPreferencesView))
                {
                    pnlControls.Controls.Remove(_proxyPreferencesView);
                }
                _proxyPreferencesView = null;
            }
            _proxyPreferencesViewModel = null;

            base.Dispose(disposing);
        }

        #region Event Handlers

        /// <summary>
        /// Invalid proxy input blocks saving only once the user has visited the proxy control. For
        /// example, input that is invalid but never visited is still saved, and the dialog closes.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            //show error only when input(s) are invalid
            if (!_proxyPreferencesViewModel.ProxyTabValid() && _proxyPreferencesViewModel.ProxyControlVisited)
            {
                ShowProxyStatusError();
                return;
            }
            _proxyPreferencesViewModel.SaveValueToPreferences();
            Close();
        }

        #endregion
        #region UI

        /// <summary>
        /// Shows error if input(s) are invalid
        /// </summary>
        private void ShowProxyStatusError()
        {
            ZentevikMessageBox.Show(this, PreferencesFormStrings.ProxyTabInvalidInput, Text, MessageBoxButtons.OK);
        }

        #endregion
    }
}
