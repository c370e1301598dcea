/*
 * Hosts the EcoFactoryLinkPreferences control and connects it to the view model. The constructor
 * creates the control, fills the username from preferences and sets the control's state from
 * Signedin. The button events then run the view model call inside the control's waiting form and
 * pass the result to the control's matching completion method. Dispose detaches both handlers
 * before the base disposal runs.
 */
using System;
using System.Windows.Forms;
using MultiOne.Forms.UserPreferences.PreferencesControls;
using MultiOne.Forms.UserPreferences.PreferencesViewModels;

namespace MultiOne.Forms.UserPreferences.PreferencesViews
{
    internal class EcoFactoryLinkPreferencesView: UserControl
    {
        #region Attributes

        private readonly EcoFactorylinkPreferencesViewModel _echoFactorylinkPreferencesViewModel;

        private EcoFactoryLinkPreferences _ecoFactoryLinkPreferences;

        #endregion

        #region Constructor/Destructor
        internal EcoFactoryLinkPreferencesView(EcoFactorylinkPreferencesViewModel echoFactorylinkPreferencesViewModel)
        {
            InitializeComponent();
            _echoFactorylinkPreferencesViewModel = echoFactorylinkPreferencesViewModel;
            AddControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (_ecoFactoryLinkPreferences != null)
            {
                _ecoFactoryLinkPreferences.SignIn -= EcoFactoryLinkPreferencesOnSignIn;
                _ecoFactoryLinkPreferences.SignOut -= EcoFactoryLinkPreferencesOnSignOut;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methdos

        /// <summary>
        /// Called once, from the constructor. The Contains check keeps a second control from being
        /// added while the current one is hosted. The username is set before InitializeControl, so
        /// when the user is not signed in, InitializeUi(false) clears it again.
        /// </summary>
        private void AddControls()
        {
            if (!Controls.Contains(_ecoFactoryLinkPreferences))
            {
                _ecoFactoryLinkPreferences = new EcoFactoryLinkPreferences();
                _ecoFactoryLinkPreferences.Dock = DockStyle.Fill;
                Controls.Add(_ecoFactoryLinkPreferences);
                _ecoFactoryLinkPreferences.SignIn += EcoFactoryLinkPreferencesOnSignIn;
                _ecoFactoryLinkPreferences.SignOut += EcoFactoryLinkPreferencesOnSignOut;
                _ecoFactoryLinkPreferences.UserName = _echoFactorylinkPreferencesViewModel.Username;               
                InitializeControl();
            }
        }
        /// <summary>
        /// The view model's SignOut runs synchronously inside the waiting form's action, and its
        /// bool result goes straight to SignOutCompleted.
        /// </summary>
        private void EcoFactoryLinkPreferencesOnSignOut(object sender, EventArgs eventArgs)
        {
            _ecoFactoryLinkPreferences.ShowWaitingForm(() =>
            {
                this._ecoFactoryLinkPreferences.SignOutCompleted(_echoFactorylinkPreferencesViewModel.SignOut());
            }, "Signing out");           
        }

        /// <summary>
        /// The lambda awaits the view model's sign-in and then passes the bool result to
        /// SignInCompleted, which stops the waiting form.
        /// </summary>
        private void EcoFactoryLinkPreferencesOnSignIn(object sender, SigninEventArgs eventArgs)
        {
            _ecoFactoryLinkPreferences.ShowWaitingForm(async () =>
            {
                bool successFull = await _echoFactorylinkPreferencesViewModel.SignIn(eventArgs.Username, eventArgs.Password);
                this._ecoFactoryLinkPreferences.SignInCompleted(successFull);

            }, "Signing in");
            
        }

        private void InitializeControl()
        {
            _ecoFactoryLinkPreferences.InitializeUi(_echoFactorylinkPreferencesViewModel.Signedin());
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ProxyPreferencesView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ProxyPreferencesView";
            ResumeLayout(false);
        }

        #endregion
    }
}
