using System;
using System.Windows.Forms;
using CommLayerInterface;
using MultiOne.Forms;
using LordeMex;
using Utility;

namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Builds the DALI menus, including power supply and glitch filter control for the interface.
    /// </summary>
    internal class DaliMenuStripCollection : MenuStripCollection
    {
        private readonly DaliActionMenuController _daliActionMenuController;
        private readonly DaliToolsMenuController _daliToolsMenuControl;
        private ToolStripMenuItem _remoteFirmwareUpdateMenu;
        private ToolStripMenuItem _diagnosticsExportMenu;
        private ToolStripMenuItem _commissionMenu;
        private ToolStripMenuItem _userGroupMenu;

        internal DaliMenuStripCollection(FileMenuController fileMenuController, DaliActionMenuController daliActionMenuController,
            ViewMenuController viewMenuController, DaliToolsMenuController toolsMenuController,
            HelpMenuController helpMenuController, ApplicationState state, MainController mainControl,
            FormController formController, ToolStrip toolStrip, ToolStripMenuItem actionsMenu, ToolStripMenuItem fileMenu,
            ToolStripMenuItem toolsMenu, ToolStripMenuItem viewMenu, ToolStripMenuItem helpMenu)
            : base(
                fileMenuController, daliActionMenuController, viewMenuController, toolsMenuController, helpMenuController,
                state, mainControl, formController, toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu)
        {
            _daliActionMenuController = daliActionMenuController;
            _daliToolsMenuControl = toolsMenuController;
        }

        internal override void UpdateActionMenuItems()
        {
            UpdateAccessLevelButton();
            // Virtual devices and user groups are offered only to the DEFAULT and DALI application
            // profiles.
            bool daliUser =
                (ApplicationState.ApplicationType == ApplicationProfile.DEFAULT ||
                 ApplicationState.ApplicationType == ApplicationProfile.DALI); 

            VirtualDeviceMenu.Visible = daliUser;
            _userGroupMenu.Visible = daliUser;
            if (daliUser)
            {
                VirtualDeviceMenu.Enabled = _daliActionMenuController.NetworksTabMenuEnabled();
                _userGroupMenu.Enabled = _daliActionMenuController.NetworksTabMenuEnabled();
            }
            // Commissioning is set enabled here, but the active-document check below overrides
            // that.
            _commissionMenu.Visible = true;
            _commissionMenu.Enabled = true;
            ScanMenu.Text = MenuStripResources.GetScanMenuItemText;
            ScanMenu.Visible = true;
            AutoReadButton.Visible = State.ActiveDocument is DataContainerForm;
            AccessLevelButton.Visible = State.ActiveDocument is DataContainerForm && AccessLevelButton.DropDownItems.Count > 0;
            ParentUserForm activeDocument = State.ActiveDocument;
            // Commissioning needs an active document whose status is Idle.
            _commissionMenu.Enabled = activeDocument != null && activeDocument.Status == ReadWriteStatus.Idle;

            InitReadWriteButtonVisibility();
            InitScanButtonVisibility();
            InitRemoteFirmwareUpdateEnableStatus();
            InitDiagnosticsExportEnableStatus();
        }

        protected override void CreateActionMenu()
        {
            // The menu is cleared before the items are created; the Art-Net collection does these
            // two steps in the other order.
            ActionsMenu.DropDownItems.Clear();
            GetDaliActionMenuItems();
            ActionsMenu.DropDownItems.Add(ScanMenu);
            ActionsMenu.DropDownItems.Add(_commissionMenu);
            _commissionMenu.Click += CommissionMenuOnClick;

            ActionsMenu.DropDownItems.Add(_remoteFirmwareUpdateMenu);
            _remoteFirmwareUpdateMenu.Click += RemoteFirmwareUpdateOnClick;

            ActionsMenu.DropDownItems.Add(_diagnosticsExportMenu);
            _diagnosticsExportMenu.Click += DiagnosticsExportOnClick;

            ActionsMenu.DropDownItems.Add(VirtualDeviceMenu);
            VirtualDeviceMenu.Click += VirtualDeviceMenuOnClick;

            ActionsMenu.DropDownItems.Add(_userGroupMenu);
            _userGroupMenu.Click += UserGroupMenuOnClick;

            ActionsMenu.DropDownItems.Add(new ToolStripSeparator());
            ActionsMenu.DropDownItems.Add(ReadMenu);
            ActionsMenu.DropDownItems.Add(WriteMenu);
            ActionsMenu.DropDownItems.Add(ResetMenu);

            ToolStrip.Items.Insert(0, ReadButton);
            ToolStrip.Items.Insert(1, WriteButton);
            // Unlike Art-Net, DALI puts a Reset button on the toolbar, so the separator moves to
            // index 3.
            ToolStrip.Items.Insert(2, ResetButton);
            ToolStrip.Items.Insert(3, new ToolStripSeparator());
            ToolStrip.Items.Add(AutoReadButton);
            ToolStrip.Items.Add(AccessLevelButton);
        }

        protected void GetDaliActionMenuItems()
        {
            _commissionMenu = MenuStripFactory.GetCommissionMenuItem();
            VirtualDeviceMenu = MenuStripFactory.GetVirtualDeviceMenuItem();
            _remoteFirmwareUpdateMenu = MenuStripFactory.GetRemoteFirmwareUpdateMenuItem();
            _userGroupMenu = MenuStripFactory.GetAddUserGroupMenuItem();
            _diagnosticsExportMenu = MenuStripFactory.GetDiagnosticsExportMenuItem();
        }

        private void InitRemoteFirmwareUpdateEnableStatus()
        {
            _remoteFirmwareUpdateMenu.Enabled = _daliActionMenuController.RemoteFirmwareUpdateEnabled();
        }

        private void InitDiagnosticsExportEnableStatus()
        {
            _diagnosticsExportMenu.Enabled = _daliActionMenuController.ExportDiagnosticsEnabled();
        }

        private void RemoteFirmwareUpdateOnClick(object sender, EventArgs eventArgs)
        {
            _daliActionMenuController.ExecuteRemoteFirmwareUpdate();
        }

        private void DiagnosticsExportOnClick(object sender, EventArgs eventArgs)
        {
            _daliActionMenuController.DiagnosticsExport();
        }

        private void CommissionMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliActionMenuController.Commission();
        }

        private void UserGroupMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliActionMenuController.AddUserGroup();
        }

        protected override void CreateToolsMenu()
        {
            ToolsMenu.DropDownItems.Clear();
            GetToolsMenuItems();
            GetDaliToolsMenuItems();

            PreferencesMenu.Click += PreferencesMenuOnClick;
            ConnectionSettingsMenu.Click += ConnectionSettingsMenuOnClick;

            // Index 0 enables and index 1 disables, so the factory must build the submenu in that
            // order.
            PowerSupplyMenu.DropDownItems[0].Click += PowerSupplyEnableMenuOnClick;
            PowerSupplyMenu.DropDownItems[1].Click += PowerSupplyDisableMenuOnClick;

            GlitchFilterMenu.DropDownItems[0].Click += GlitchFilterEnableMenuOnClick;
            GlitchFilterMenu.DropDownItems[1].Click += GlitchFilterDisableMenuOnClick;

            ToolsMenu.DropDownItems.Add(PreferencesMenu);
            ToolsMenu.DropDownItems.Add(ConnectionSettingsMenu);
            ToolsMenu.DropDownItems.Add(PowerSupplyMenu);
            ToolsMenu.DropDownItems.Add(GlitchFilterMenu);
        }

        protected void GetDaliToolsMenuItems()
        {
            PowerSupplyMenu = MenuStripFactory.GetPowerSupplyMenu();
            GlitchFilterMenu = MenuStripFactory.GetGlitchFilterMenu();
        }

        /// <summary>
        /// The power and filter menus appear only when the selected interface name contains
        /// DALI_BUSTER2; the glitch filter also needs a sniffing document open.
        /// </summary>
        protected override void UpdateToolsMenuItems()
        {
            PowerSupplyMenu.Visible = State.SelectedInterface.Contains("DALI_BUSTER2");
            GlitchFilterMenu.Visible = State.SelectedInterface.Contains("DALI_BUSTER2") && State.ActiveDocument is SniffingForm;
        }

         private void GlitchFilterEnableMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliToolsMenuControl.EnableGlitchFilter();
        }

        private void GlitchFilterDisableMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliToolsMenuControl.DisableGlitchFilter();
        }

        private void PowerSupplyEnableMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliToolsMenuControl.EnablePowerSupply();
        }

        private void PowerSupplyDisableMenuOnClick(object sender, EventArgs eventArgs)
        {
            _daliToolsMenuControl.DisablePowerSupply();
        }
    }
}
