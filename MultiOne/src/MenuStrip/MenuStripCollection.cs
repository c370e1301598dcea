/*
 * Builds and refreshes the main window's File, Actions, Tools, View and Help menus and the tool
 * strip buttons from MenuStripFactory items, and sends their clicks to the menu controllers or to
 * the active document. The constructor stores the controllers, menus and ApplicationState and
 * creates the action items once. CreateMenus clears the tool strip and rebuilds each menu.
 * UpdateMenuItems then recomputes enabled and visible states from State.ActiveDocument and the
 * available panels. Forms that are still initializing get an InitializedEvent handler, so their
 * buttons are refreshed once they are ready.
 */
using System;
using System.Windows.Forms;
using CommLayerInterface;
using MultiOne.Forms;
using MultiOne.Forms.FeaturesForm;
using Utility;

namespace MultiOne.MenuStrip
{
    internal abstract class MenuStripCollection
    {
        #region Help menu items

        /// <summary>
        /// The Help and View items live in private fields and are fetched again from
        /// MenuStripFactory each time their menu is built.
        /// </summary>
        private ToolStripMenuItem _userSoftwareKeyInfoMenu;
        private ToolStripMenuItem _supportedDevicesMenu;
        private ToolStripMenuItem _gettingStartedMenu;
        private ToolStripMenuItem _userManualMenu;
        private ToolStripMenuItem _engineerManualMenu;
        private ToolStripMenuItem _thirdPartyComponentsMenu;
        private ToolStripMenuItem _aboutMenu;
        private ToolStripMenuItem _eULAMenu;
        /// <summary>
        /// View menu items; UpdateViewMenuItems recreates the whole View menu on each refresh, so
        /// these two are fetched again every time.
        /// </summary>
        private ToolStripMenuItem _modeSelectMenu;
        private ToolStripMenuItem _panelsMenu;

        /// <summary>
        /// Clears and refills the Help drop-down in a fixed order: supported devices, separator,
        /// getting started, user manual, EULA, separator, third-party components, about, user
        /// software key. Every click is forwarded to HelpMenuController.
        /// </summary>
        protected virtual void CreateHelpMenu()
        {
            // clear the menu
            HelpMenu.DropDownItems.Clear();

            // get the items
            GetHelpMenuItems();


            // add the needed items now
            HelpMenu.DropDownItems.Add(_supportedDevicesMenu);
            _supportedDevicesMenu.Click += SupportedDevicesOnClick;

            HelpMenu.DropDownItems.Add(new ToolStripSeparator());

            HelpMenu.DropDownItems.Add(_gettingStartedMenu);
            _gettingStartedMenu.Click += GettingStartedOnClick;

            HelpMenu.DropDownItems.Add(_userManualMenu);
            _userManualMenu.Click += UserManualOnClick;

            HelpMenu.DropDownItems.Add(_eULAMenu);
            _eULAMenu.Click += EULAOnClick;

            HelpMenu.DropDownItems.Add(new ToolStripSeparator());

            HelpMenu.DropDownItems.Add(_thirdPartyComponentsMenu);
            _thirdPartyComponentsMenu.Click += ThirdPartyComponentsOnClick;

            HelpMenu.DropDownItems.Add(_aboutMenu);
            _aboutMenu.Click += AboutOnClick;

            HelpMenu.DropDownItems.Add(_userSoftwareKeyInfoMenu);
            _userSoftwareKeyInfoMenu.Click += UserSoftwareKeyInfoOnClick;

            // set visibility of user software key menu
            _userSoftwareKeyInfoMenu.Visible = AssemblyInfo.GetUserSoftwareKey();

        }

        /// <summary>
        /// Only fetches the items; CreateHelpMenu adds them and wires their clicks, and it must
        /// call this first because the fields stay null until then.
        /// </summary>
        protected void GetHelpMenuItems()
        {
            _userSoftwareKeyInfoMenu = MenuStripFactory.GetUserSoftwareKeyInfo();
            _supportedDevicesMenu = MenuStripFactory.GetSupportedDevices();
            _gettingStartedMenu = MenuStripFactory.GetGettingStarted();
            _userManualMenu = MenuStripFactory.GetUserManual();
            _eULAMenu = MenuStripFactory.GetEULA();
            _engineerManualMenu = MenuStripFactory.GetEngineeringUserManual();
            _thirdPartyComponentsMenu = MenuStripFactory.GetThirdPartyComponents();
            _aboutMenu = MenuStripFactory.GetAbout();
        }

        private void UserSoftwareKeyInfoOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowUserSoftwareKeyInfo();
        }

        private void SupportedDevicesOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowSupportedDevices();
        }

        private void GettingStartedOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowGettingStarted();
        }

        private void UserManualOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowUserManual();
        }

        private void EULAOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowEULA();
        }

        private void ThirdPartyComponentsOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowThirdPartyComponents();
        }

        private void AboutOnClick(object sender, EventArgs e)
        {
            HelpMenuController.ShowAbout();
        }

        #endregion

        #region Action Menu items

        /// <summary>
        /// UpdateAccessLevelButton runs first because it replaces AccessLevelButton, and the
        /// visibility rule below must count the drop-down items of the new button. Auto read is
        /// shown only while a DataContainerForm is the active document.
        /// </summary>
        internal virtual void UpdateActionMenuItems()
        {
            UpdateAccessLevelButton();
            AutoReadButton.Visible = State.ActiveDocument is DataContainerForm;
            AccessLevelButton.Visible = (State.ActiveDocument is DataContainerForm) && (AccessLevelButton.DropDownItems.Count > 0);
            InitReadWriteButtonVisibility();
            InitScanButtonVisibility();
        }

        /// <summary>
        /// Adds read, write, write network and reset to the Actions drop-down, places the read,
        /// write and reset buttons plus a separator at the front of the tool strip, and appends
        /// auto read and access level at the end.
        /// </summary>
        protected virtual void CreateActionMenu()
        {
            ActionsMenu.DropDownItems.Clear();
            ActionsMenu.DropDownItems.Add(ReadMenu);
            ActionsMenu.DropDownItems.Add(WriteMenu);
            ActionsMenu.DropDownItems.Add(WriteNetworkMenu);
            ActionsMenu.DropDownItems.Add(ResetMenu);

            // CreateMenus calls CreateFileMenu first, and it has already appended Open and Save;
            // inserting at indexes 0 to 3 gives Read, Write, Reset, separator, Open, Save, and
            // then auto read and access level once they are appended.
            ToolStrip.Items.Insert(0, ReadButton);
            ToolStrip.Items.Insert(1, WriteButton);
            ToolStrip.Items.Insert(2, ResetButton);
            ToolStrip.Items.Insert(3, new ToolStripSeparator());

            ToolStrip.Items.Add(AutoReadButton);
            ToolStrip.Items.Add(AccessLevelButton);
        }

        /// <summary>
        /// Focus goes to the strip hosting the Actions menu before the action starts. ReadButton
        /// shares this handler, so a toolbar click moves focus the same way; write, write network
        /// and reset follow the same pattern, while Scan does not move focus.
        /// </summary>
        protected virtual void ReadMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenu.GetCurrentParent().Focus();
            ActionsMenuControl.Read();
        }

        protected virtual void WriteMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenu.GetCurrentParent().Focus();
            ActionsMenuControl.Write();
        }

        protected virtual void WriteNetworkMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenu.GetCurrentParent().Focus();
            ActionsMenuControl.WriteNetwork();
        }

        protected virtual void ResetMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenu.GetCurrentParent().Focus();
            ActionsMenuControl.Reset();
        }

        protected virtual void ScanMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenuControl.Scan();
        }

        protected void VirtualDeviceMenuOnClick(object sender, EventArgs eventArgs)
        {
            ActionsMenuControl.AddVirtualDevice();
        }

        /// <summary>
        /// Rebuilds the access level drop-down. The old button is disposed, a new one is fetched
        /// from the factory, and each item's Tag is read as an int level id. Items with no Tag get
        /// no handler.
        /// </summary>
        protected virtual void UpdateAccessLevelButton()
        {
            AccessLevelButton.Dispose();
            AccessLevelButton = MenuStripFactory.GetAccessLevelButton(MainControl);

            foreach (ToolStripDropDownItem item in AccessLevelButton.DropDownItems)
            {
                if (item.Tag == null)
                {
                    continue;
                }

                // levelId is declared inside the loop, so each lambda captures its own copy; for
                // example, items tagged 1 and 2 call SetAccessLevel(1) and SetAccessLevel(2).
                int levelId = (int)item.Tag;
                if(levelId != -1)
                {
                    item.Click += (sender, args) => MainControl.SetAccessLevel(levelId);
                }
                else
                {
                    // A Tag of -1 opens CustomAccessLevelForm instead of setting a level directly;
                    // the form is disposed when the dialog closes.
                    item.Click += (sender, args) =>
                    {
                        using (CustomAccessLevelForm customAccessLevelForm = new CustomAccessLevelForm())
                        {
                            var sdr = customAccessLevelForm.ShowDialog();
                            if (sdr == DialogResult.OK)
                            {
                                // Runs only on OK. UpdateMenuItems calls UpdateActionMenuItems,
                                // which rebuilds this button again from the factory.
                                UpdateMenuItems();
                            }
                        }
                    };
                }
            }

            // The replacement button is appended to the tool strip, and its visibility rule
            // matches the one in UpdateActionMenuItems.
            ToolStrip.Items.Add(AccessLevelButton);
            AccessLevelButton.Visible = (State.ActiveDocument is DataContainerForm) && (AccessLevelButton.DropDownItems.Count > 0);
        }

        /// <summary>
        /// Menu items are enabled from the active document's capabilities, and the tool strip
        /// buttons copy them; with no active document, everything is disabled. A document still
        /// initializing gets FeatureFormOnInitializedEvent attached, so this method runs again once
        /// it signals InitializedEvent.
        /// </summary>
        protected void InitReadWriteButtonVisibility()
        {
            ParentUserForm activeForm = State.ActiveDocument;
            if(activeForm != null)
            {
                ReadMenu.Enabled = activeForm.CanRead();
                WriteMenu.Enabled = activeForm.CanWrite();
                WriteNetworkMenu.Enabled = activeForm.CanWriteNetwork();
                ResetMenu.Enabled = activeForm.CanReset();
                if (activeForm.IsInitializing)
                {
                    activeForm.InitializedEvent += FeatureFormOnInitializedEvent;
                }
                // WriteNetworkMenu has no tool strip button, so only three buttons copy menu
                // states.
                ReadButton.Enabled = ReadMenu.Enabled;
                WriteButton.Enabled = WriteMenu.Enabled;
                ResetButton.Enabled = ResetMenu.Enabled;
            }
            else
            {
                ReadButton.Enabled = false;
                WriteButton.Enabled = false;
                ResetButton.Enabled = false;
                ReadMenu.Enabled = false;
                WriteMenu.Enabled = false;
                WriteNetworkMenu.Enabled = false;
                ResetMenu.Enabled = false;
            }
        }

        protected void InitScanButtonVisibility()
        {
            ParentUserForm activeForm = State.ActiveDocument;
            // Scan is enabled only when a document is active and its status is Idle.
            ScanMenu.Enabled = !(activeForm == null || activeForm.Status != ReadWriteStatus.Idle);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Every dependency is stored before GetMenuItems runs, because the auto read and access
        /// level factory calls take MainControl. File menu items exist only after CreateFileMenu,
        /// so CreateMenus must run before UpdateMenuItems, which reads them.
        /// </summary>
        internal MenuStripCollection(FileMenuController fileMenuController, ActionMenuController actionMenuController, ViewMenuController viewMenuController, ToolsMenuController toolsMenuController, HelpMenuController helpMenuController, ApplicationState state, MainController mainControl, FormController formController, ToolStrip toolStrip,
            ToolStripMenuItem actionsMenu, ToolStripMenuItem fileMenu, ToolStripMenuItem toolsMenu, ToolStripMenuItem viewMenu, ToolStripMenuItem helpMenu)
        {
            MainControl = mainControl;
            FormControl = formController;
            State = state;

            ToolStrip = toolStrip;
            ActionsMenu = actionsMenu;
            FileMenu = fileMenu;
            ToolsMenu = toolsMenu;
            ViewMenu = viewMenu;
            HelpMenu = helpMenu;
            
            FileMenuControl = fileMenuController;
            ActionsMenuControl = actionMenuController;
            ViewMenuControl = viewMenuController;
            ToolsMenuControl = toolsMenuController;
            HelpMenuController = helpMenuController;

            GetMenuItems();
        }

        #endregion Constructor

        #region Properties

        protected MainController MainControl { get; private set; }

        protected FormController FormControl { get; private set; }

        protected ApplicationState State { get; private set; }

        protected FileMenuController FileMenuControl { get; private set; }

        protected ActionMenuController ActionsMenuControl { get; private set; }

        protected ViewMenuController ViewMenuControl { get; private set; }

        protected ToolsMenuController ToolsMenuControl { get; private set; }

        protected HelpMenuController HelpMenuController { get; private set; }
        
        protected ToolStripMenuItem FileMenu { get; private set; }

        protected ToolStripMenuItem ActionsMenu { get; private set; }

        protected ToolStripMenuItem ToolsMenu { get; private set; }

        protected ToolStripMenuItem ViewMenu { get; private set; }

        protected ToolStripMenuItem HelpMenu { get; private set; }

        protected ToolStrip ToolStrip { get; private set; }

        protected ToolStripMenuItem ScanMenu { get; private set; }

        protected ToolStripMenuItem VirtualDeviceMenu { get; set; }

        protected ToolStripMenuItem ReadMenu { get; private set; }

        protected ToolStripMenuItem WriteMenu { get; private set; }

        protected ToolStripMenuItem WriteNetworkMenu { get; private set; }

        protected ToolStripMenuItem ResetMenu { get; private set; }

        protected ToolStripButton ReadButton { get; private set; }

        protected ToolStripButton WriteButton { get; private set; }

        protected ToolStripButton ResetButton { get; private set; }

        protected ToolStripDropDownButton AutoReadButton { get; private set; }

        /// <summary>
        /// Has a setter because UpdateAccessLevelButton replaces the button on every action menu
        /// refresh.
        /// </summary>
        protected ToolStripDropDownButton AccessLevelButton { get; set; }

        #endregion

        #region Generate menu structure

        /// <summary>
        /// Clearing the tool strip first lets each builder add its buttons again without
        /// duplicates. The call order fixes the button layout, because CreateActionMenu inserts at
        /// fixed indexes ahead of what CreateFileMenu appended.
        /// </summary>
        internal virtual void CreateMenus()
        {
            ToolStrip.Items.Clear();
            CreateFileMenu();
            CreateActionMenu();
            CreateToolsMenu();
            CreateViewMenu();
            CreateHelpMenu();
        }

        /// <summary>
        /// Refreshes states without rebuilding the File, Actions or Tools drop-downs, though the
        /// View menu is recreated and the access level button is replaced; the Help menu is not
        /// touched.
        /// </summary>
        internal virtual void UpdateMenuItems()
        {
            UpdateFileMenuItems();
            UpdateActionMenuItems();
            UpdateToolsMenuItems();
            UpdateViewMenuItems();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the action items once per instance and wires their clicks. The access level
        /// button's items get their handlers later, in UpdateAccessLevelButton.
        /// </summary>
        protected void GetMenuItems()
        {
            ScanMenu = MenuStripFactory.GetScanMenuItem();
            ScanMenu.Click += ScanMenuOnClick;

            ReadMenu = MenuStripFactory.GetReadMenuItem();
            ReadMenu.Click += ReadMenuOnClick;

            WriteMenu = MenuStripFactory.GetWriteMenuItem();
            WriteMenu.Click += WriteMenuOnClick;

            WriteNetworkMenu = MenuStripFactory.GetWriteNetworkMenuItem();
            WriteNetworkMenu.Click += WriteNetworkMenuOnClick;

            ResetMenu = MenuStripFactory.GetResetMenuItem();
            ResetMenu.Click += ResetMenuOnClick;

            ReadButton = MenuStripFactory.GetReadButton();
            // The read, write and reset buttons share the menu items' handlers, so a toolbar click
            // and a menu click take the same path.
            ReadButton.Click += ReadMenuOnClick;

            WriteButton = MenuStripFactory.GetWriteButton();
            WriteButton.Click += WriteMenuOnClick;

            ResetButton = MenuStripFactory.GetResetButton();
            ResetButton.Click += ResetMenuOnClick;

            AutoReadButton = MenuStripFactory.GetAutoReadButton(MainControl);
            AccessLevelButton = MenuStripFactory.GetAccessLevelButton(MainControl);
        }

        /// <summary>
        /// Only a FeaturesForm sender is handled. It detaches this handler and then refreshes both
        /// the read/write and open/save states, because either Init method may have attached it
        /// while the form was initializing.
        /// </summary>
        private void FeatureFormOnInitializedEvent(object sender, EventArgs eventArgs)
        {
            FeaturesForm featuresForm = sender as FeaturesForm;
            if (featuresForm != null)
            {
                featuresForm.InitializedEvent -= FeatureFormOnInitializedEvent;
                InitReadWriteButtonVisibility();
                InitOpenSaveButtonVisibility();
            }
        }

        #endregion

        #region File menu items

        protected ToolStripMenuItem OpenMenu { get; set; }

        protected ToolStripMenuItem SaveMenu { get; set; }

        protected ToolStripMenuItem SaveAsMenu { get; set; }

        protected ToolStripMenuItem SaveLogMenu { get; set; }

        /// <summary>
        /// Kept as properties so UpdateFileMenuItems can hide each separator together with the item
        /// it follows.
        /// </summary>
        protected ToolStripSeparator AfterSaveLogSeparator { get; set; }

        protected ToolStripMenuItem LoadMbMenu { get; set; }

        protected ToolStripSeparator AfterLoadMbSeparator { get; set; }

        protected ToolStripMenuItem ExitMenu { get; set; }

        protected ToolStripButton SaveButton { get; set; }

        protected ToolStripButton OpenButton { get; set; }

        /// <summary>
        /// The File items are fetched again on every call, so their handlers are attached here to
        /// the newly obtained objects; the Open and Save buttons are appended to the tool strip
        /// that CreateMenus has just cleared.
        /// </summary>
        protected virtual void CreateFileMenu()
        {
            // clear the menu
            FileMenu.DropDownItems.Clear();

            // get the items
            GetFileMenuItems();

            // link the menu items
            OpenMenu.Click += OpenMenuOnClick;
            SaveMenu.Click += SaveMenuOnClick;
            SaveAsMenu.Click += SaveAsMenuOnClick;
            SaveLogMenu.Click += SaveLogMenuOnClick;
            LoadMbMenu.Click += LoadMbMenuOnClick;
            ExitMenu.Click += ExitMenuOnClick;

            // The toolbar Save button uses the Save As handler, so it calls SaveToFile(true),
            // while the Save menu item calls SaveToFile(false).
            SaveButton.Click += SaveAsMenuOnClick;
            OpenButton.Click += OpenMenuOnClick;

            AfterSaveLogSeparator = new ToolStripSeparator();
            AfterLoadMbSeparator = new ToolStripSeparator();

            FileMenu.DropDownItems.Add(OpenMenu);
            FileMenu.DropDownItems.Add(SaveMenu);
            FileMenu.DropDownItems.Add(SaveAsMenu);
            FileMenu.DropDownItems.Add(new ToolStripSeparator());
            FileMenu.DropDownItems.Add(SaveLogMenu);
            FileMenu.DropDownItems.Add(AfterSaveLogSeparator);
            FileMenu.DropDownItems.Add(LoadMbMenu);
            FileMenu.DropDownItems.Add(AfterLoadMbSeparator);
            FileMenu.DropDownItems.Add(ExitMenu);

            ToolStrip.Items.Add(OpenButton);
            ToolStrip.Items.Add(SaveButton);
        }

        /// <summary>
        /// Log saving and data container loading, each with its trailing separator, are shown only
        /// when the matching panel key is in FormControl.AvailablePanels.
        /// </summary>
        protected virtual void UpdateFileMenuItems()
        {
            SaveLogMenu.Visible = FormControl.AvailablePanels.ContainsKey(MultiOnePanels.Logging);
            AfterSaveLogSeparator.Visible = FormControl.AvailablePanels.ContainsKey(MultiOnePanels.Logging);

            LoadMbMenu.Visible = FormControl.AvailablePanels.ContainsKey(MultiOnePanels.Datacontainer);
            AfterLoadMbSeparator.Visible = FormControl.AvailablePanels.ContainsKey(MultiOnePanels.Datacontainer);
            
            InitOpenSaveButtonVisibility();
        }

        protected virtual void GetFileMenuItems()
        {
            OpenMenu = MenuStripFactory.GetOpenMenuItem();
            SaveMenu = MenuStripFactory.GetSaveMenuItem();
            SaveAsMenu = MenuStripFactory.GetSaveAsMenuItem();
            SaveLogMenu = MenuStripFactory.GetSaveLogMenuItem();
            LoadMbMenu = MenuStripFactory.GetLoadMbMenuItem();
            ExitMenu = MenuStripFactory.GetExitMenuItem();
            SaveButton = MenuStripFactory.GetSaveButton();
            OpenButton = MenuStripFactory.GetOpenButton();
        }

        /// <summary>
        /// Open follows CanLoad and Save follows CanSave. With no active document, both buttons are
        /// disabled, and the lines below disable the Open, Save and Save As menu items with them.
        /// </summary>
        protected virtual void InitOpenSaveButtonVisibility()
        {
            ParentUserForm activeForm = State.ActiveDocument;
            if (activeForm != null)
            {
                OpenButton.Enabled = activeForm.CanLoad();
                SaveButton.Enabled = activeForm.CanSave();
                if(activeForm.IsInitializing)
                {
                    activeForm.InitializedEvent += FeatureFormOnInitializedEvent;
                }
            }
            else
            {
                OpenButton.Enabled = false;
                SaveButton.Enabled = false;
            }
            // The menu items copy the buttons, so Save and Save As always share one enabled state.
            OpenMenu.Enabled = OpenButton.Enabled;
            SaveAsMenu.Enabled = SaveButton.Enabled;
            SaveMenu.Enabled = SaveButton.Enabled;
        }

        /// <summary>
        /// Open, Save and Save As do nothing when no document is active.
        /// </summary>
        protected virtual void OpenMenuOnClick(object sender, EventArgs eventArgs)
        {
            ParentUserForm activeForm = State.ActiveDocument;
            if (activeForm != null)
            {
                activeForm.LoadFromFile();
            }
        }

        protected virtual void SaveMenuOnClick(object sender, EventArgs eventArgs)
        {
            ParentUserForm activeForm = State.ActiveDocument;
            if (activeForm != null)
            {
                activeForm.SaveToFile(false);
            }
        }

        protected virtual void SaveAsMenuOnClick(object sender, EventArgs eventArgs)
        {
            ParentUserForm activeForm = State.ActiveDocument;
            if (activeForm != null)
            {
                activeForm.SaveToFile(true);
            }
        }

        /// <summary>
        /// Log saving, data container loading and exit go to FileMenuControl rather than to the
        /// active document.
        /// </summary>
        protected virtual void SaveLogMenuOnClick(object sender, EventArgs eventArgs)
        {
            FileMenuControl.SaveLogging();
        }

        protected virtual void LoadMbMenuOnClick(object sender, EventArgs eventArgs)
        {
            FileMenuControl.OpenDataContainerFile();
        }

        protected virtual void ExitMenuOnClick(object sender, EventArgs eventArgs)
        {
            FileMenuControl.Exit();
        }

        #endregion

        #region Tools menu items

        protected ToolStripMenuItem PreferencesMenu { get; set; }

        protected ToolStripMenuItem ConnectionSettingsMenu { get; set; }

        protected ToolStripMenuItem PowerSupplyMenu { get; set; }

        protected ToolStripMenuItem GlitchFilterMenu { get; set; }

        protected ToolStripMenuItem CreateVirtualDeviceMenu { get; set; }

        /// <summary>
        /// Rebuilds the Tools drop-down with Preferences and Connection settings, fetching both
        /// items again and wiring their clicks on each call.
        /// </summary>
        protected virtual void CreateToolsMenu()
        {
            // clear the menu
            ToolsMenu.DropDownItems.Clear();

            // get the items
            GetToolsMenuItems();

            // link the menu items
            PreferencesMenu.Click += PreferencesMenuOnClick;
            ConnectionSettingsMenu.Click += ConnectionSettingsMenuOnClick;

            // add the needed items now
            ToolsMenu.DropDownItems.Add(PreferencesMenu);
            ToolsMenu.DropDownItems.Add(ConnectionSettingsMenu);
        }

        protected void GetToolsMenuItems()
        {
            PreferencesMenu = MenuStripFactory.GetPreferencesMenu();
            ConnectionSettingsMenu = MenuStripFactory.GetConnectionSettingsMenu();
        }

        /// <summary>
        /// Empty here, so a refresh leaves the Tools menu unchanged.
        /// </summary>
        protected virtual void UpdateToolsMenuItems()
        {
        }

        protected void ConnectionSettingsMenuOnClick(object sender, EventArgs eventArgs)
        {
            ToolsMenuControl.OpenConnectionSettings();
        }

        protected void PreferencesMenuOnClick(object sender, EventArgs eventArgs)
        {
            ToolsMenuControl.ShowPreferences();
        }

        protected void CreateVirtualDeviceMenuOnClick(object sender, EventArgs e)
        {
            ToolsMenuControl.CreateNewVirtualDevice();
        }

        #endregion

        #region View menu items

        /// <summary>
        /// Clears and rebuilds the View drop-down with mode selection and the panels item, which is
        /// fetched with FormControl; only mode selection gets a click handler here.
        /// </summary>
        protected virtual void CreateViewMenu()
        {
            // clear the menu
            ViewMenu.DropDownItems.Clear();

            // get the items
            GetViewMenuItems();

            // link the menu items
            _modeSelectMenu.Click += ModeSelectMenuOnClick;

            // add the needed items now
            ViewMenu.DropDownItems.Add(_modeSelectMenu);
            ViewMenu.DropDownItems.Add(_panelsMenu);
        }

        protected void GetViewMenuItems()
        {
            _modeSelectMenu = MenuStripFactory.GetModeSelectorMenuItem();
            _panelsMenu = MenuStripFactory.GetPanelsMenuItem(FormControl);
        }

        /// <summary>
        /// The View menu is rebuilt rather than updated, so the panels item is fetched again from
        /// MenuStripFactory on every UpdateMenuItems call.
        /// </summary>
        protected virtual void UpdateViewMenuItems()
        {
            CreateViewMenu();
        }

        private void ModeSelectMenuOnClick(object sender, EventArgs eventArgs)
        {
            ViewMenuControl.ModeSelected();
        }

        #endregion
    }
}
