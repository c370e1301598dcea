/*
 * Builds and refreshes the Actions menu and toolbar for NFC mode, passing every controller and
 * menu to MenuStripCollection unchanged. CreateActionMenu fills the Actions drop-down and the
 * toolbar, and UpdateActionMenuItems then adjusts labels and visibility from ApplicationState's
 * active document.
 */
using System.Windows.Forms;

namespace MultiOne.MenuStrip
{
    internal class NfcMenuStripCollection : MenuStripCollection
    {
        #region Constructors

        internal NfcMenuStripCollection(FileMenuController fileMenuController,
                                        NfcActionMenuController nfcActionMenuController,
                                        ViewMenuController viewMenuController,
                                        DefaultToolsMenuController toolsMenuController,
                                        HelpMenuController helpMenuController,
                                        ApplicationState state,
                                        MainController mainControl,
                                        Forms.FormController formController,
                                        ToolStrip toolStrip,
                                        ToolStripMenuItem actionsMenu,
                                        ToolStripMenuItem fileMenu,
                                        ToolStripMenuItem toolsMenu,
                                        ToolStripMenuItem viewMenu,
                                        ToolStripMenuItem helpMenu)
            : base(fileMenuController,
                   nfcActionMenuController,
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
        }
        #endregion

        /// <summary>
        /// UpdateAccessLevelButton is called before the visibility checks below, which read
        /// AccessLevelButton's drop-down items.
        /// </summary>
        internal override void UpdateActionMenuItems()
        {
            //Action menu
            UpdateAccessLevelButton();
            ScanMenu.Text = MenuStripResources.GetScanNfCText;

            AutoReadButton.Visible = State.ActiveDocument is Forms.DataContainerForm;
            // The active document must be a DataContainerForm, and the button also needs at least
            // one drop-down item, so an empty access-level list keeps it hidden.
            AccessLevelButton.Visible = State.ActiveDocument is Forms.DataContainerForm &&
                                        AccessLevelButton.DropDownItems.Count > 0;

            //Read/write/scan buttons might be hidden (specific for Zentevik Engineering version) - see more details in base class (MenuStripCollection.cs) description of these methods
            InitReadWriteButtonVisibility(); 
            InitScanButtonVisibility();
        }

        protected override void CreateActionMenu()
        {
            // Clearing first means a repeated call rebuilds the drop-down instead of appending a
            // second copy of each item.
            ActionsMenu.DropDownItems.Clear();
            // Must come before VirtualDeviceMenu is added below, because this call assigns that
            // item.
            GetNfcActionMenuItems();
            ActionsMenu.DropDownItems.Add(ScanMenu);
            //Scan button click (optional) event listener is defined in base class MenuStripCollection.cs
            ActionsMenu.DropDownItems.Add(VirtualDeviceMenu);
            VirtualDeviceMenu.Click += VirtualDeviceMenuOnClick;

            // The resulting drop-down order is Scan, virtual device, separator, Read, Write.
            ActionsMenu.DropDownItems.Add(new ToolStripSeparator());
            ActionsMenu.DropDownItems.Add(ReadMenu);
            ActionsMenu.DropDownItems.Add(WriteMenu);

            //Toolstrip menu
            //Read/write/scan buttons might be hidden (specific for Zentevik Engineering version) - see more details in base class (MenuStripCollection.cs) description of these methods
            ToolStrip.Items.Insert(0, ReadButton);
            // With the Insert at index 0 above, the toolbar starts with Read, Write and a
            // separator, followed by its existing items. AutoReadButton and AccessLevelButton are
            // appended at the far end.
            ToolStrip.Items.Insert(1, WriteButton);
            ToolStrip.Items.Insert(2, new ToolStripSeparator());
            ToolStrip.Items.Add(AutoReadButton);
            ToolStrip.Items.Add(AccessLevelButton);
        }

        /// <summary>
        /// Assigns the NFC VirtualDeviceMenu from MenuStripFactory. CreateActionMenu calls it
        /// before adding that item.
        /// </summary>
        protected void GetNfcActionMenuItems()
        {
            VirtualDeviceMenu = MenuStripFactory.GetVirtualDeviceMenuItem();
        }
    }
}
