/*
 * Abstract base for Tools menu controllers. It keeps the ICommunicationManager for subclasses,
 * requires each subclass to implement OpenConnectionSettings, and forwards virtual-device creation
 * and the preferences window to MainController.
 */
using CommLayer;
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal abstract class ToolsMenuController : MenuController
    {
        #region Constructors

        internal ToolsMenuController(FormController formControl, MainController mainControl, ICommunicationManager communicationManager,
            Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
            CommunicationManager = communicationManager;
        }
        #endregion

        #region Abstract definitions

        internal abstract void OpenConnectionSettings();

        #endregion

        #region Shared properties

        /// <summary>
        /// Set only in the constructor, because the setter is private, so subclasses can read it
        /// but cannot replace it.
        /// </summary>
        protected ICommunicationManager CommunicationManager { get; private set; }

        #endregion

        #region Shared Menu functionality

        internal void CreateNewVirtualDevice()
        {
            MainControl.CreateVirtualDevice();
        }

        internal void ShowPreferences()
        {
            MainControl.ShowPreferencesWindow();
        }
        #endregion

    }
}
