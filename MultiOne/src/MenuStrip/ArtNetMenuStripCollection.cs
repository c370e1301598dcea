/*
 * Builds and refreshes the Actions menu and toolbar for the Art-Net protocol on top of the shared
 * menu-strip base. CreateActionMenu gets the Art-Net items from the factory and wires each click
 * to a handler that forwards to the Art-Net action controller. It also places the read and write
 * buttons on the toolbar. UpdateActionMenuItems then sets visibility and enabled state from the
 * active document and from the controller's network-tree checks. The item fields are assigned only
 * in CreateArtNetActionMenuItems, so UpdateActionMenuItems depends on CreateActionMenu having run
 * first.
 */
using System;
using System.Windows.Forms;
using CommLayerInterface;
using MultiOne.Forms;
using LordeMex;
using Utility;


namespace MultiOne.MenuStrip
{
    internal class ArtNetMenuStripCollection : MenuStripCollection
    {
        /// <summary>
        /// Kept with its concrete type because the Art-Net enable checks, exports and device reset
        /// exist only on this subclass.
        /// </summary>
        private readonly ArtNetActionMenuController _actionMenuController;
        private ToolStripMenuItem _virtualDeviceMenu;
        private ToolStripMenuItem _remoteFirmwareUpdateMenu;
        private ToolStripMenuItem _diagnosticsExportMenu;
        private ToolStripMenuItem _featuresExportMenu;
        private ToolStripMenuItem _resetDeviceMenu;

        internal ArtNetMenuStripCollection(FileMenuController fileMenuController,
            ArtNetActionMenuController artNetActionMenuController, ViewMenuController viewMenuController,
            DefaultToolsMenuController toolsMenuController, HelpMenuController helpMenuController, ApplicationState state,
            MainController mainControl, FormController formController, ToolStrip toolStrip, ToolStripMenuItem actionsMenu,
            ToolStripMenuItem fileMenu, ToolStripMenuItem toolsMenu, ToolStripMenuItem viewMenu,
            ToolStripMenuItem helpMenu)
            : base(
                fileMenuController, artNetActionMenuController, viewMenuController, toolsMenuController, helpMenuController,
                state, mainControl, formController, toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu)
        {
            _actionMenuController = artNetActionMenuController;
        }

        internal override void UpdateActionMenuItems()
        {
            ParentUserForm parentForm = State.ActiveDocument;

            // Called before the visibility check below, which reads the access-level button's
            // drop-down count.
            UpdateAccessLevelButton();
            ScanMenu.Text = MenuStripResources.GetScanArtNetText;
            // Auto-read and access level apply only to data-container documents. Access level is
            // also hidden when its drop-down has no entries.
            AutoReadButton.Visible = parentForm is DataContainerForm;
            AccessLevelButton.Visible = parentForm is DataContainerForm && AccessLevelButton.DropDownItems.Count > 0;
            // With no active document both buttons are disabled; otherwise the document decides.
            // Access level follows CanWrite, not CanRead.
            AutoReadButton.Enabled = parentForm != null && parentForm.CanRead();
            AccessLevelButton.Enabled = parentForm != null && parentForm.CanWrite();

            InitReadWriteButtonVisibility();
            InitScanButtonVisibility();
            // The menu items' enabled states are recomputed from the network tree on every
            // refresh, not only when the items are created.
            InitRemoteFirmwareUpdateEnableStatus();
            InitDiagnosticsExportEnableStatus();
            InitFeaturesExportEnableStatus();
            InitResetDeviceEnableStatus();
        }

        protected override void CreateActionMenu()
        {
            CreateArtNetActionMenuItems();
            // The Actions menu object is passed in again on every rebuild, so clearing it first
            // stops items from an earlier build from piling up.
            ActionsMenu.DropDownItems.Clear();
            ActionsMenu.DropDownItems.Add(ScanMenu);
            ActionsMenu.DropDownItems.Add(_virtualDeviceMenu);

            _virtualDeviceMenu.Click += VirtualDeviceMenuOnClick;

            ActionsMenu.DropDownItems.Add(_remoteFirmwareUpdateMenu);
            _remoteFirmwareUpdateMenu.Click += RemoteFirmwareUpdateOnClick;

            ActionsMenu.DropDownItems.Add(_diagnosticsExportMenu);
            _diagnosticsExportMenu.Click += DiagnosticsExportOnClick;

            ActionsMenu.DropDownItems.Add(_featuresExportMenu);
            _featuresExportMenu.Click += FeaturesExportOnClick;

            ActionsMenu.DropDownItems.Add(new ToolStripSeparator());
            ActionsMenu.DropDownItems.Add(ReadMenu);
            ActionsMenu.DropDownItems.Add(WriteMenu);
            ActionsMenu.DropDownItems.Add(_resetDeviceMenu);

            _resetDeviceMenu.Click += ResetDeviceMenuOnClick;

            // Read, Write and a separator go at the front of the toolbar, and auto-read and access
            // level are appended at its end.
            ToolStrip.Items.Insert(0, ReadButton);
            ToolStrip.Items.Insert(1, WriteButton);
            ToolStrip.Items.Insert(2, new ToolStripSeparator());
            ToolStrip.Items.Add(AutoReadButton);
            ToolStrip.Items.Add(AccessLevelButton);
        }

        private void ResetDeviceMenuOnClick(object sender, EventArgs e)
        {
            _actionMenuController.ResetDevice();
        }

        /// <summary>
        /// Must run before the Add calls and handler subscriptions in CreateActionMenu, which would
        /// otherwise use null items.
        /// </summary>
        private void CreateArtNetActionMenuItems()
        {
            _virtualDeviceMenu = MenuStripFactory.GetVirtualDeviceMenuItem();
            _remoteFirmwareUpdateMenu = MenuStripFactory.GetRemoteFirmwareUpdateMenuItem();
            _diagnosticsExportMenu = MenuStripFactory.GetDiagnosticsExportMenuItem();
            _featuresExportMenu = MenuStripFactory.GetFeaturesExportMenuItem();
            _resetDeviceMenu = MenuStripFactory.GetResetDeviceMenuItem();
        }

        private void InitRemoteFirmwareUpdateEnableStatus()
        {
            _remoteFirmwareUpdateMenu.Enabled = _actionMenuController.RemoteFirmwareUpdateEnabled();
        }

        private void InitDiagnosticsExportEnableStatus()
        {
            _diagnosticsExportMenu.Enabled = _actionMenuController.ExportDiagnosticsEnabled();
        }

        private void InitFeaturesExportEnableStatus()
        {
            _featuresExportMenu.Enabled = _actionMenuController.ExportFeaturesEnabled();
        }

        private void InitResetDeviceEnableStatus()
        {
            _resetDeviceMenu.Enabled = _actionMenuController.ResetDeviceEnabled();
        }

        private void RemoteFirmwareUpdateOnClick(object sender, EventArgs eventArgs)
        {
            _actionMenuController.ExecuteRemoteFirmwareUpdate();
        }

        private void DiagnosticsExportOnClick(object sender, EventArgs eventArgs)
        {
            _actionMenuController.ExecuteDiagnosticsExport();
        }

        private void FeaturesExportOnClick(object sender, EventArgs eventArgs)
        {
            _actionMenuController.ExecuteFeaturesExport();
        }
        
    }
}
