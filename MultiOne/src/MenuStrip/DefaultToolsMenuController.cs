/*
 * Tools controller used by the Zigbee, Art-Net, NFC and fallback menus. Opening connection
 * settings shows the settings window, then runs a firmware update for the communication type
 * current at that point.
 */
using System.Windows.Forms;
using CommLayer;
using MultiOne.FirmwareUpdate;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class DefaultToolsMenuController : ToolsMenuController
    {
        public DefaultToolsMenuController(FormController formControl, MainController mainControl, ICommunicationManager communicationManager, Control mainForm)
            : base(formControl, mainControl, communicationManager, mainForm)
        {
        }

        internal override void OpenConnectionSettings()
        {
            MainControl.ShowConnectionSettingsWindow();
            new FirmwareUpdateController().UpdateFirmware(CommunicationManager, CommunicationManager.CurrentCommType, MainForm);
        }
    }
}
