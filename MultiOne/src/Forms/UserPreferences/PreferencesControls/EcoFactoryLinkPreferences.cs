/*
 * Provides a sign-in panel with username and password boxes and one button that switches between
 * sign in and sign out. InitializeUi sets the look for either state and attaches the matching
 * click handler, which raises SignIn with the typed credentials or raises SignOut. The host runs
 * the work through ShowWaitingForm, and that work reports back through SignInCompleted or
 * SignOutCompleted, which then stop and release the shared _waitingForm.
 */
using System;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MultiOne.Forms.UserPreferences.PreferencesControls
{
    internal partial class EcoFactoryLinkPreferences: UserControl
    {
        #region Attributes       
        #endregion

        #region Constructor/Destructor
        internal EcoFactoryLinkPreferences()
        {
            InitializeComponent();           
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the username box directly, so InitializeUi(false) overwrites any value
        /// set here with an empty string.
        /// </summary>
        internal string UserName
        {
            get { return tbUsername.Text; }
            set { tbUsername.Text = value;}
        }
       

        #endregion

        #region Methdos

        /// <summary>
        /// Each branch detaches the other state's handler before attaching its own, so the button
        /// keeps one handler per state even after repeated calls. Detaching a handler that was
        /// never attached does nothing. When signed in, the password box shows a fixed mask, not a
        /// stored password.
        /// </summary>
        internal void InitializeUi(bool signedin)
        {
            if (signedin)
            {
                this.tbUsername.Enabled = false;
                this.tbPassword.Enabled = false;
                this.btnSignin.Text = PreferencesFormStrings.Signout;
                this.btnSignin.Click -= SigninClick;
                this.btnSignin.Click += SignOutClick;
                this.tbPassword.Text = "*******";
            }
            else
            {
                this.tbUsername.Enabled = true;
                this.tbPassword.Enabled = true;
                this.btnSignin.Text = PreferencesFormStrings.Signin;
                this.btnSignin.Click -= SignOutClick;
                this.btnSignin.Click += SigninClick;
                this.tbUsername.Text = string.Empty;
                this.tbPassword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Expects _waitingForm to have been set by ShowWaitingForm. In both outcomes the form is
        /// stopped and cleared after the message or UI update is passed to Threading.ExecuteAction.
        /// </summary>
        internal void SignInCompleted(bool successFull)
        {
            CheckDisposedStatus();
            if (!successFull)
            {
                ShowMessageBox(PreferencesFormStrings.EcoSigninUnsuccessfull, PreferencesFormStrings.Signin);
            }
            else
            {
                // Updating the UI seperately to update the component completely. 
                Threading.ExecuteAction(() =>
                {
                    InitializeUi(true);
                }, this);
            }

            _waitingForm.Stop();
            _waitingForm = null;
        }

        /// <summary>
        /// Mirrors SignInCompleted, but on success passes false to InitializeUi, so the fields
        /// become editable and empty again.
        /// </summary>
        internal void SignOutCompleted(bool successFull)
        {
            CheckDisposedStatus();
            if (!successFull)
            {
                ShowMessageBox(PreferencesFormStrings.EcoSignoutUnsuccessfull, PreferencesFormStrings.Signout);
            }
            else
            {
                // Updating the UI seperately to update the component completely. 
                Threading.ExecuteAction(() =>
                {
                    InitializeUi(false);
                }, this);
            }

            _waitingForm.Stop();
            _waitingForm = null;
        }


        /// <summary>
        /// The field is assigned inside the using so that the completion methods can reach the form
        /// while ShowDialog is open.
        /// </summary>
        internal void ShowWaitingForm(Action action, string headerText)
        {
            using (_waitingForm = new WaitingForm(action))

            {
                _waitingForm.HeaderText = headerText;
                _waitingForm.ShowDialog(this);
            }
        }

        private void ShowMessageBox(string text, string caption)
        {
            Threading.ExecuteAction(() =>
            {
                ZentevikMessageBox.Show(this, text, caption);
            }, this);
        }

        /// <summary>
        /// Throws ObjectDisposedException named after the runtime type when the control is already
        /// disposed.
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #endregion

        #region Events

        internal event EventHandler<SigninEventArgs> SignIn;

        internal event EventHandler SignOut; 
        private WaitingForm _waitingForm;

        #endregion

        #region Event handling

        private void SigninClick(object sender, EventArgs e)
        {
            SignIn?.Invoke(this,new SigninEventArgs(tbUsername.Text,tbPassword.Text));
        }

        private void SignOutClick(object sender, EventArgs e)
        {
            SignOut?.Invoke(this, new EventArgs());
        }

        #endregion
    }

    /// <summary>
    /// Carries the raw text of both boxes from SigninClick to SignIn handlers.
    /// </summary>
    internal class SigninEventArgs : EventArgs
    {
        public SigninEventArgs(string username, string password)
        {
            Username = username;
            Password = password;
        }

        internal string Username { get; }
        internal string Password { get; }
    }
}
