/*
 * Gathers the application's current context (profile, active document, communication settings and
 * chosen interface) and merges changes from the preferences, any parent form and the main
 * controller into one StateChanged event. The constructor attaches to the preferences and to the
 * static form event at once. The controller is attached later through SetMainController, and that
 * call must come before ActiveDocument or ActiveDocumentState is read.
 */
using System;
using MultiOne.Forms;
using MultiOne.Utilities;
using CommLayerInterface;
using Utility;

namespace MultiOne
{
    internal class ApplicationState
    {
        private readonly PreferencesManager _preferences;
        private MainController _mainController;
        private string _selectedInterface = string.Empty;

        internal ApplicationState(PreferencesManager preferences, ApplicationProfile applicationProfile)
        {
            ApplicationType = applicationProfile;
            _preferences = preferences;
            _preferences.Preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
            // The handler is attached to a static event, so a state change in any parent form, not
            // only the active one, raises StateChanged here.
            ParentUserForm.StateChanged += ParentUserFormStateChangedEvent;
        }

        internal event EventHandler StateChanged;

        /// <summary>
        /// Static, so every caller sees the profile passed to the most recent constructor.
        /// </summary>
        internal static ApplicationProfile ApplicationType { get; set; }

        internal ParentUserForm ActiveDocument
        { 
            get { return _mainController.ActiveDocument as ParentUserForm; }
        }

        internal ReadWriteStatus ActiveDocumentState
        {
            get
            {
                ParentUserForm activeForm = ActiveDocument;

                if (activeForm == null)
                {
                    // Reports Stopped when nothing is active or when the active document is not a
                    // ParentUserForm, since the cast in ActiveDocument then yields null.
                    return ReadWriteStatus.Stopped;
                }

                return activeForm.Status;
            }
        }

        internal CommunicationMode SelectedCommunicationMode { get { return _preferences.Preferences.CommunicationMode; } }

        internal CommType SelectedProtocol { get { return _preferences.Preferences.SelectedProtocol; } }

        internal string SelectedInterface
        {
            get { return _selectedInterface; }
            set
            {
                _selectedInterface = value;
                // Raised on every set, even when the value is unchanged.
                InvokeStateChanged();
            }
        }

        internal void SetMainController(MainController mainController)
        {
            _mainController = mainController;
            _mainController.ActiveDocumentChanged += DockPanelOnActiveDocumentChanged;
        }

        private void ParentUserFormStateChangedEvent(object sender, EventArgs e)
        {
            InvokeStateChanged();
        }

        private void DockPanelOnActiveDocumentChanged(object sender, EventArgs eventArgs)
        {
            InvokeStateChanged();
        }

        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs eventArgs)
        {
            InvokeStateChanged();
        }

        private void InvokeStateChanged()
        {
            StateChanged?.Invoke(this, new EventArgs());
        }
    }
}
