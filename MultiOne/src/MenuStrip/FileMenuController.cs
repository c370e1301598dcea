/*
 * File-menu actions, each a one-line forward. Saving the log and opening a data-container file go
 * to the form controller, and exiting closes through the main controller.
 */
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class FileMenuController : MenuController
    {
        internal FileMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
        }

        internal void SaveLogging()
        {
            FormControl.SaveLogging();
        }

        internal void OpenDataContainerFile()
        {
            FormControl.OpenDataContainerFile();
        }

        internal void Exit()
        {
            MainControl.Close();
        }
    }
}
