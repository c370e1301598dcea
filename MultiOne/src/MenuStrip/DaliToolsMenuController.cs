/*
 * Adds DALI-specific Tools actions to the shared tools controller. Opening connection settings
 * shows the settings window and then runs a firmware update. Other actions switch the interface's
 * glitch filter and power supply on or off. Each toggle gets a DALI communication layer from the
 * communication manager and sends a single control command.
 */
using System.Windows.Forms;
using CommLayer;
using CommLayerInterface;
using MultiOne.FirmwareUpdate;
using MultiOne.Forms;
using NetworkLayout;

namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Tools actions that send control commands to the interface over the DALI protocol.
    /// </summary>
    internal class DaliToolsMenuController : ToolsMenuController
    {
        internal DaliToolsMenuController(FormController formControl, MainController mainControl,
            ICommunicationManager communicationManager, Control mainForm)
            : base(formControl, mainControl, communicationManager, mainForm)
        {
        }


        /// <summary>
        /// CurrentCommType is read only after ShowConnectionSettingsWindow returns, so the update
        /// uses whatever type is current at that point.
        /// </summary>
        internal override void OpenConnectionSettings()
        {
            MainControl.ShowConnectionSettingsWindow();
            new FirmwareUpdateController().UpdateFirmware(CommunicationManager, CommunicationManager.CurrentCommType, MainForm);
        }

        /// <summary>
        /// Each command first switches the communication manager to DALI, then sends one argument
        /// byte: 1 turns on, 0 turns off.
        /// </summary>
        internal void EnableGlitchFilter()
        {
            ICommunicationLayer cwc = CommunicationManager.SwitchToProtocol(CommType.Dali);
            cwc.SendControlCommand((byte)ControlCommand.GLITCH_FILTER_CONTROL, new byte[] { 1 });
        }

        internal void DisableGlitchFilter()
        {
            ICommunicationLayer cwc = CommunicationManager.SwitchToProtocol(CommType.Dali);
            cwc.SendControlCommand((byte)ControlCommand.GLITCH_FILTER_CONTROL, new byte[] { 0 });
        }

        /// <summary>
        /// The layer is requested anew on each call rather than cached, so the command goes through
        /// whatever layer the manager returns for DALI at that moment.
        /// </summary>
        internal void EnablePowerSupply()
        {            
            ICommunicationLayer cwc = CommunicationManager.SwitchToProtocol(CommType.Dali);
            cwc.SendControlCommand((byte)ControlCommand.POWER_SUPPLY_CONTROL, new byte[] { 1 });
        }
        internal void DisablePowerSupply()
        {
            ICommunicationLayer cwc = CommunicationManager.SwitchToProtocol(CommType.Dali);
            cwc.SendControlCommand((byte)ControlCommand.POWER_SUPPLY_CONTROL, new byte[] { 0 });
        }
    }
}
