/*
 * Forwards each Help menu action to the matching MainController method, with no logic of its own.
 * The click handlers in MenuStripCollection call these methods.
 */
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class HelpMenuController : MenuController
    {
        internal HelpMenuController(FormController formControl, MainController mainControl, Control mainForm) : base(formControl, mainControl, mainForm)
        {
        }

        /// <summary>
        /// MenuStripCollection shows this entry only when AssemblyInfo.GetUserSoftwareKey returns
        /// true.
        /// </summary>
        internal void ShowUserSoftwareKeyInfo()
        {
            MainControl.ShowActivationFrom();
        }

        internal void ShowSupportedDevices()
        {
            MainControl.ShowSupportedDrivers();
        }

        internal void ShowGettingStarted()
        {
            MainControl.ShowGettingStarted();
        }

        internal void ShowUserManual()
        {
           MainControl.ShowUserManual();
        }

        internal void ShowEULA()
        {
            MainControl.ShowEULA();
        }

        internal void ShowThirdPartyComponents()
        {
            MainControl.ShowThirdPartyComponent();
        }

        internal void ShowAbout()
        {
            MainControl.ShowAbout();
        }
    }
}
