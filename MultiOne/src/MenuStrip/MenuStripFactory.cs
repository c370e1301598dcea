using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CapabilitiesModule;
using MultiOne.Forms;
using MultiOne.Properties;

namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Makes new menu items and toolbar buttons on every call, so handlers are never attached
    /// twice to one item.
    /// </summary>
    internal static class MenuStripFactory
    {
        private static ToolStripMenuItem Item(string text, Image image = null)
        {
            return new ToolStripMenuItem(text, image);
        }

        private static ToolStripButton Button(string text, Image image)
        {
            return new ToolStripButton(text, image) { DisplayStyle = ToolStripItemDisplayStyle.Image };
        }

        #region Help

        internal static ToolStripMenuItem GetUserSoftwareKeyInfo() => Item("User software key...");
        internal static ToolStripMenuItem GetSupportedDevices() => Item("Supported devices...");
        internal static ToolStripMenuItem GetGettingStarted() => Item("Getting started", Resources.help);
        internal static ToolStripMenuItem GetUserManual() => Item("User manual");
        internal static ToolStripMenuItem GetEULA() => Item("End user license agreement");
        internal static ToolStripMenuItem GetEngineeringUserManual() => Item("Engineering user manual");
        internal static ToolStripMenuItem GetThirdPartyComponents() => Item("Third party components");
        internal static ToolStripMenuItem GetAbout() => Item("About");

        #endregion

        #region Actions

        internal static ToolStripMenuItem GetScanMenuItem() => Item(MenuStripResources.GetScanMenuItemText, Resources.find);
        internal static ToolStripMenuItem GetReadMenuItem() => Item("Read", Resources.read);
        internal static ToolStripMenuItem GetWriteMenuItem() => Item("Write", Resources.write);
        internal static ToolStripMenuItem GetWriteNetworkMenuItem() => Item("Write network");
        internal static ToolStripMenuItem GetResetMenuItem() => Item("Reset", Resources.reset);
        internal static ToolStripButton GetReadButton() => Button("Read", Resources.read);
        internal static ToolStripButton GetWriteButton() => Button("Write", Resources.write);
        internal static ToolStripButton GetResetButton() => Button("Reset", Resources.reset);
        internal static ToolStripMenuItem GetCommissionMenuItem() => Item("Commission");
        internal static ToolStripMenuItem GetVirtualDeviceMenuItem() => Item(Strings.AddVirtualDevice);
        internal static ToolStripMenuItem GetRemoteFirmwareUpdateMenuItem() => Item("Remote firmware update...");
        internal static ToolStripMenuItem GetAddUserGroupMenuItem() => Item("Add user group");
        internal static ToolStripMenuItem GetDiagnosticsExportMenuItem() => Item("Export diagnostics...");
        internal static ToolStripMenuItem GetFeaturesExportMenuItem() => Item("Export features...");
        internal static ToolStripMenuItem GetResetDeviceMenuItem() => Item("Reset device");
        internal static ToolStripMenuItem GetConnectMenuItem() => Item("Connect to network");

        internal static ToolStripMenuItem GetAdvancedCommissioningMenuItem(bool advancedCommissioning)
        {
            return Item(advancedCommissioning ? MenuStripResources.AdvancedCommissioningMenuItemTextTurnOff
                                              : MenuStripResources.AdvancedCommissioningMenuItemTextTurnOn);
        }

        /// <summary>
        /// Each entry starts an automatic read every so many seconds; 0 stops it.
        /// </summary>
        internal static ToolStripDropDownButton GetAutoReadButton(MainController mainControl)
        {
            var button = new ToolStripDropDownButton("Auto read", Resources.clock) { DisplayStyle = ToolStripItemDisplayStyle.Image };
            foreach (int seconds in new[] { 0, 1, 5, 10 })
            {
                int time = seconds;
                ToolStripMenuItem item = Item(time == 0 ? "Off" : time + " s", null);
                item.Click += (sender, args) => mainControl.AutoRead(time);
                button.DropDownItems.Add(item);
            }
            return button;
        }

        /// <summary>
        /// One entry per known access level, tagged with its id, then the custom entry tagged -1.
        /// The caller attaches the click handlers.
        /// </summary>
        internal static ToolStripDropDownButton GetAccessLevelButton(MainController mainControl)
        {
            var button = new ToolStripDropDownButton("Access level", Resources.ico_lock) { DisplayStyle = ToolStripItemDisplayStyle.Image };
            foreach (var level in AccessControl.Levels)
            {
                button.DropDownItems.Add(new ToolStripMenuItem("Access level " + level.Id) { Tag = (int)level.Id });
            }
            if (AccessControl.Levels.Any())
            {
                button.DropDownItems.Add(new ToolStripMenuItem("Custom access level...") { Tag = -1 });
            }
            return button;
        }

        #endregion

        #region File

        internal static ToolStripMenuItem GetOpenMenuItem() => Item("Open...", Resources.open);
        internal static ToolStripMenuItem GetSaveMenuItem() => Item("Save", Resources.save);
        internal static ToolStripMenuItem GetSaveAsMenuItem() => Item("Save as...");
        internal static ToolStripMenuItem GetSaveLogMenuItem() => Item("Save log...");
        internal static ToolStripMenuItem GetLoadMbMenuItem() => Item("Load memory bank file...");
        internal static ToolStripMenuItem GetExitMenuItem() => Item("Exit");
        internal static ToolStripButton GetSaveButton() => Button("Save", Resources.save);
        internal static ToolStripButton GetOpenButton() => Button("Open", Resources.open);

        #endregion

        #region Tools

        internal static ToolStripMenuItem GetPreferencesMenu() => Item("Preferences...");
        internal static ToolStripMenuItem GetConnectionSettingsMenu() => Item("Connection settings...");

        /// <summary>Index 0 enables, index 1 disables; the DALI menu relies on that order.</summary>
        internal static ToolStripMenuItem GetPowerSupplyMenu() => OnOff("Power supply");

        internal static ToolStripMenuItem GetGlitchFilterMenu() => OnOff("Glitch filter");

        private static ToolStripMenuItem OnOff(string text)
        {
            ToolStripMenuItem menu = Item(text);
            menu.DropDownItems.Add(Item("Enable"));
            menu.DropDownItems.Add(Item("Disable"));
            return menu;
        }

        #endregion

        #region View

        internal static ToolStripMenuItem GetModeSelectorMenuItem() => Item("Select mode...");

        /// <summary>
        /// One entry per panel that is available now; clicking it shows that panel.
        /// </summary>
        internal static ToolStripMenuItem GetPanelsMenuItem(FormController formController)
        {
            ToolStripMenuItem menu = Item("Panels");
            foreach (var panel in formController.AvailablePanels)
            {
                MultiOnePanels panelType = panel.Key;
                ToolStripMenuItem item = Item(panel.Value);
                item.Click += (sender, args) => formController.Show(panelType);
                menu.DropDownItems.Add(item);
            }
            return menu;
        }

        #endregion
    }
}
