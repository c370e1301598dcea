/*
 * Builds and refreshes the Zigbee Actions menu and toolbar, adding a Connect item and an
 * advanced-commissioning toggle to the items held by MenuStripCollection. The constructor
 * subscribes to NetworkViewModelChanged, so every network view model change reruns
 * UpdateActionMenuItems. CreateActionMenu creates the Zigbee items through
 * GetZigbeeActionMenuItems and wires their Click handlers. UpdateActionMenuItems switches labels,
 * visibility and enabled state between connect mode and advanced commissioning. It reads those
 * item fields, so it depends on them having been created first.
 */
using CommLayerInterface;
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class ZigbeeMenuStripCollection : MenuStripCollection
    {
        #region Constructors

        internal ZigbeeMenuStripCollection(FileMenuController fileMenuController,
                                        ZigbeeActionMenuController zigbeeActionMenuController,
                                        ViewMenuController viewMenuController,
                                        DefaultToolsMenuController toolsMenuController,
                                        HelpMenuController helpMenuController,
                                        ApplicationState state,
                                        MainController mainControl,
                                        FormController formController,
                                        ToolStrip toolStrip,
                                        ToolStripMenuItem actionsMenu,
                                        ToolStripMenuItem fileMenu,
                                        ToolStripMenuItem toolsMenu,
                                        ToolStripMenuItem viewMenu,
                                        ToolStripMenuItem helpMenu) : base(fileMenuController,
                                        zigbeeActionMenuController,
                                        viewMenuController,
                                        toolsMenuController,
                                        helpMenuController,
                                        state,
                                        mainControl,
                                        formController,
                                        toolStrip,
                                        actionsMenu,
                                        fileMenu,
                                        toolsMenu,
                                        viewMenu,
                                        helpMenu)
        {
            _zigbeeActionMenuController = zigbeeActionMenuController;
            _zigbeeActionMenuController.NetworkViewModelChanged += ZigbeeActionMenuControllerOnNetworkViewModelChanged;
        }
        private readonly ZigbeeActionMenuController _zigbeeActionMenuController;
        /// <summary>
        /// Assigned only by GetZigbeeActionMenuItems and null until then, so UpdateActionMenuItems
        /// needs CreateActionMenu to have run.
        /// </summary>
        private ToolStripMenuItem _advancedCommissioningMenu;
        private ToolStripMenuItem _connectMenu;

        #endregion

        internal override void UpdateActionMenuItems()
        {
            //action menu
            UpdateAccessLevelButton();
   
            // Computed once and reused for the commissioning and Connect items below, which stay
            // hidden in any other communication mode.
            var isZigbeeCommMode = State.SelectedCommunicationMode == CommunicationMode.ZigBee;
            // The virtual device item shows only for Free or Licensed profiles, and only while
            // advanced commissioning is off.
            VirtualDeviceMenu.Visible = (ApplicationState.ApplicationType == Utility.ApplicationProfile.Free || ApplicationState.ApplicationType == Utility.ApplicationProfile.Licensed) && !_zigbeeActionMenuController.AdvancedCommissioning;
            ScanMenu.Text = MenuStripResources.GetScanZigbeeText;
            // With advanced commissioning on, Scan is visible and Connect is hidden. With it off,
            // Scan is hidden and Connect is visible only in ZigBee mode. Outside ZigBee mode,
            // Connect is hidden either way.
            ScanMenu.Visible = _zigbeeActionMenuController.AdvancedCommissioning;
            // Shows the TurnOff text while advanced commissioning is on and the TurnOn text while
            // it is off.
            _advancedCommissioningMenu.Text = _zigbeeActionMenuController.AdvancedCommissioning? MenuStripResources.AdvancedCommissioningMenuItemTextTurnOff:MenuStripResources.AdvancedCommissioningMenuItemTextTurnOn;
            _advancedCommissioningMenu.Visible = isZigbeeCommMode;
            _connectMenu.Visible = !_zigbeeActionMenuController.AdvancedCommissioning & isZigbeeCommMode;

            AutoReadButton.Visible = State.ActiveDocument is DataContainerForm;
            AccessLevelButton.Visible = State.ActiveDocument is DataContainerForm && AccessLevelButton.DropDownItems.Count > 0;

            // Connect is enabled only when the active document is a ParentUserForm whose Status is
            // Idle. No active document, another form type, or a non-idle status leaves it
            // disabled.
            _connectMenu.Enabled = State.ActiveDocument is ParentUserForm activeDocument && activeDocument.Status == ReadWriteStatus.Idle;

            //Read/write/scan buttons might be hidden (specific for Zentevik Engineering version) - see more details in base class (MenuStripCollection.cs) description of these methods
            InitReadWriteButtonVisibility();
            InitScanButtonVisibility();
        }

        /// <summary>
        /// Needs _zigbeeActionMenuController to be set already, because the commissioning item is
        /// created from its current AdvancedCommissioning value.
        /// </summary>
        protected void GetZigbeeActionMenuItems()
        {
            _advancedCommissioningMenu = MenuStripFactory.GetAdvancedCommissioningMenuItem(_zigbeeActionMenuController.AdvancedCommissioning);
            VirtualDeviceMenu = MenuStripFactory.GetVirtualDeviceMenuItem();
            _connectMenu = MenuStripFactory.GetConnectMenuItem();
        }

        protected override void CreateActionMenu()
        {
            // Clearing first keeps a repeated call from appending the items a second time.
            ActionsMenu.DropDownItems.Clear();
            GetZigbeeActionMenuItems();
            ActionsMenu.DropDownItems.Add(ScanMenu);
            //scanMenu click defined in base class (MenuStripCollection.cs)

            ActionsMenu.DropDownItems.Add(_connectMenu);
            _connectMenu.Click += ConnectMenuOnClick;

            ActionsMenu.DropDownItems.Add(_advancedCommissioningMenu);
            _advancedCommissioningMenu.Click += AdvancedCommissioningMenuOnClick;
            ActionsMenu.DropDownItems.Add(VirtualDeviceMenu);
            VirtualDeviceMenu.Click += VirtualDeviceMenuOnClick;

            // The resulting drop-down order is Scan, Connect, advanced commissioning, virtual
            // device, separator, Read, Write, write network, Reset.
            ActionsMenu.DropDownItems.Add(new ToolStripSeparator());
            ActionsMenu.DropDownItems.Add(ReadMenu);
            ActionsMenu.DropDownItems.Add(WriteMenu);
            ActionsMenu.DropDownItems.Add(WriteNetworkMenu);
            ActionsMenu.DropDownItems.Add(ResetMenu);

            //toolstrip menu
            //Read/write/scan buttons might be hidden (specific for Zentevik Engineering version) - see more details in base class (MenuStripCollection.cs) description of these methods
            ToolStrip.Items.Insert(0, ReadButton);
            // With the Insert at index 0, the toolbar begins with Read, Write, Reset and a
            // separator ahead of its existing items. AutoReadButton and AccessLevelButton go at
            // the end.
            ToolStrip.Items.Insert(1, WriteButton);
            ToolStrip.Items.Insert(2, ResetButton);
            ToolStrip.Items.Insert(3, new ToolStripSeparator());
            ToolStrip.Items.Add(AutoReadButton);
            ToolStrip.Items.Add(AccessLevelButton);
        }

        #region Event Handlers

        private void ZigbeeActionMenuControllerOnNetworkViewModelChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateActionMenuItems();
        }

        private void AdvancedCommissioningMenuOnClick(object sender, System.EventArgs eventArgs)
        {
            // Flips the mode through the controller's setter and updates this item's label at
            // once. The other items change only when UpdateActionMenuItems runs, for example after
            // NetworkViewModelChanged.
            _zigbeeActionMenuController.AdvancedCommissioning = !_zigbeeActionMenuController.AdvancedCommissioning;
            _advancedCommissioningMenu.Text = _zigbeeActionMenuController.AdvancedCommissioning ? MenuStripResources.AdvancedCommissioningMenuItemTextTurnOff : MenuStripResources.AdvancedCommissioningMenuItemTextTurnOn;
        }

        /// <summary>
        /// Connects through the Zigbee action controller. The item can be used only while
        /// UpdateActionMenuItems has left it enabled.
        /// </summary>
        private void ConnectMenuOnClick(object sender, System.EventArgs args)
        {
            _zigbeeActionMenuController.ConnectToNetwork();
        }

        #endregion
    }
}
