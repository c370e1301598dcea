/*
 * Owns the application's menu strip and toolbar and rebuilds their contents for the protocol
 * chosen in the preferences. BuildMenuItems picks the action controller, tools controller and
 * menu-strip collection for that protocol, then has the collection create and populate the menus.
 * Each application-state change sends UpdateMenuItems through Threading.ExecuteAction. That either
 * refreshes the current collection or, if the selected protocol changed since the last build,
 * rebuilds everything. BuildMenuItems has to run before any state change is handled, because
 * UpdateMenuItems relies on the collection and controllers it stores.
 */
using System.Windows.Forms;
using CommLayer;
using CommLayerInterface;
using MultiOne.Forms;
using LordeMex;
using Utility;


namespace MultiOne.MenuStrip
{
    internal class MenuStripController
    {
        private readonly ZentevikMenuStrip _menuStrip;
        private readonly ZentevikToolStrip _toolStrip;
        private readonly ApplicationState _state;
        private readonly Preferences _preferences;
        private readonly ICommunicationManager _commManager;
        private readonly Control _mainForm;
        private MenuStripCollection _menuStripCollection;
        /// <summary>
        /// Set to IsBuilding during BuildMenuItems so that an update arriving mid-build is ignored
        /// rather than touching a half-made collection.
        /// </summary>
        private MenuStripState _menuStripState;
        private MainController _mainControl;
        private FormController _controller;
        /// <summary>
        /// Protocol the current collection was built for; it is compared with the preferences to
        /// detect a protocol switch.
        /// </summary>
        private CommType _protocol;
        /// <summary>
        /// Names of the top-level menu items, used to look them up in the menu strip's Items. A
        /// name that matches no item yields a null menu.
        /// </summary>
        private const string FILE_MENU_STRING = "fileToolStripMenuItem";
        private const string ACTIONS_MENU_STRING = "actionsToolStripMenuItem";
        private const string VIEW_MENU_STRING = "viewToolStripMenuItem";
        private const string TOOLS_MENU_STRING = "toolsToolStripMenuItem";
        private const string HELP_MENU_STRING = "helpToolStripMenuItem";

        internal MenuStripController(ZentevikMenuStrip menuStrip, ZentevikToolStrip toolStrip, ApplicationState state,
            Preferences preferences,
            ICommunicationManager commManager, Control mainForm)
        {
            _menuStrip = menuStrip;
            _toolStrip = toolStrip;
            _state = state;
            _preferences = preferences;
            _commManager = commManager;
            _mainForm = mainForm;
            _state.StateChanged += StateOnStateChanged;
            _menuStripState = MenuStripState.Normal;
        }

        /// <summary>
        /// Also reached from UpdateMenuItems on a protocol switch, which passes back the
        /// controllers stored here.
        /// </summary>
        internal void BuildMenuItems(MainController mainControl, FormController controller)
        {
            _menuStripState = MenuStripState.IsBuilding;
            _mainControl = mainControl;
            _controller = controller;
            // Recorded before building, so the next UpdateMenuItems compares against the protocol
            // this build used.
            _protocol = _preferences.SelectedProtocol;

            var fileMenu = _menuStrip.Items[FILE_MENU_STRING] as ToolStripMenuItem;
            var actionsMenu = _menuStrip.Items[ACTIONS_MENU_STRING] as ToolStripMenuItem;
            var toolsMenu = _menuStrip.Items[TOOLS_MENU_STRING] as ToolStripMenuItem;
            var viewMenu = _menuStrip.Items[VIEW_MENU_STRING] as ToolStripMenuItem;
            var helpMenu = _menuStrip.Items[HELP_MENU_STRING] as ToolStripMenuItem;

            // File, view and help controllers do not depend on the protocol, so one of each is
            // created and shared by every branch below.
            var fileMenuController = new FileMenuController(_controller, _mainControl, _mainForm);
            var viewMenuController = new ViewMenuController(_controller, _mainControl, _mainForm);
            var helpMenuController = new HelpMenuController(_controller, _mainControl, _mainForm);

            // Each branch pairs a protocol-specific action controller with a tools controller.
            // Only DALI gets its own tools controller; every other branch uses
            // DefaultToolsMenuController.
            switch (_preferences.SelectedProtocol)
            {
                case CommType.Dali:
                {
                    var daliActionMenuController = new DaliActionMenuController(_controller, _mainControl, _mainForm);
                    var daliToolsMenuController = new DaliToolsMenuController(_controller, _mainControl,
                        _commManager, _mainForm);
                    var daliMenuStripCollection =
                        new DaliMenuStripCollection(fileMenuController, daliActionMenuController, viewMenuController,
                            daliToolsMenuController, helpMenuController, _state, _mainControl, controller, _toolStrip,
                            actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu);
                    _menuStripCollection = daliMenuStripCollection;
                    break;
                }
                // Zigbee uses the Zigbee collection with the default tools controller.
                case CommType.Zigbee:
                {
                    var zigbeeActionMenuController = new ZigbeeActionMenuController(_controller, _mainControl,
                        _mainForm);
                    var zigbeeToolsMenuController = new DefaultToolsMenuController(_controller, _mainControl,
                        _commManager, _mainForm);
                    var zigbeeMenuStripCollection =
                        new ZigbeeMenuStripCollection(fileMenuController, zigbeeActionMenuController,
                            viewMenuController, zigbeeToolsMenuController, helpMenuController, _state, _mainControl,
                            controller, _toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu);
                    _menuStripCollection = zigbeeMenuStripCollection;
                    break;
                }
                case CommType.ArtNet:
                {
                    var ArtNetActionMenuController = new ArtNetActionMenuController(_controller, _mainControl,
                        _mainForm);
                    var ArtNetToolsMenuController = new DefaultToolsMenuController(_controller, _mainControl,
                        _commManager, _mainForm);
                    var ArtNetMenuStripCollection =
                        new ArtNetMenuStripCollection(fileMenuController, ArtNetActionMenuController,
                            viewMenuController, ArtNetToolsMenuController, helpMenuController, _state, _mainControl,
                            controller, _toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu);
                    _menuStripCollection = ArtNetMenuStripCollection;
                    break;
                }
                case CommType.Nfc:
                    {
                        var nfcActionMenuController = new NfcActionMenuController(_controller, _mainControl, _mainForm);
                        var nfcToolsMenuController = new DefaultToolsMenuController(_controller, _mainControl, _commManager, _mainForm);
                        var nfcMenuStripCollection = 
                            new NfcMenuStripCollection(fileMenuController, nfcActionMenuController, viewMenuController, nfcToolsMenuController, helpMenuController, _state, _mainControl, controller, _toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu);
                        _menuStripCollection = nfcMenuStripCollection;
                        break;
                    }
                // Any protocol without its own case falls back to the default action controller
                // and collection, which add nothing to the base menus.
                default:
                {
                    var defaultActionMenuController = new DefaultActionMenuController(_controller, _mainControl,
                        _mainForm);
                    var defaultToolsMenuController = new DefaultToolsMenuController(_controller, _mainControl,
                        _commManager, _mainForm);
                    var defaultMenuStripCollection = new DefaultMenuStripCollection(fileMenuController,
                        defaultActionMenuController, viewMenuController, defaultToolsMenuController, helpMenuController, _state,
                        _mainControl, controller, _toolStrip, actionsMenu, fileMenu, toolsMenu,
                        viewMenu, helpMenu);
                    _menuStripCollection = defaultMenuStripCollection;
                    break;
                }
            }

            // Every branch, default included, assigns _menuStripCollection, so Build always has a
            // collection here.
            Build();
        }

        internal void UpdateMenuItems()
        {
            // Skips the refresh while BuildMenuItems is still running.
            if (_menuStripState == MenuStripState.IsBuilding)
                return;

            // A protocol change since the last build discards the old collection and builds a new
            // one. For example, after a build for Dali with the preferences now on ArtNet,
            // BuildMenuItems runs again with the stored controllers.
            if (_protocol != _preferences.SelectedProtocol)
            {
                _menuStripCollection = null;
                BuildMenuItems(_mainControl, _controller);
            }
            else
            {
                // Same protocol, so only the states of the existing items are refreshed.
                _menuStripCollection.UpdateMenuItems();
            }
        }

        /// <summary>
        /// Creation must come before the first refresh, because the refresh reads items that
        /// creation assigns. The state returns to Normal only at the end, so if either call throws
        /// it stays IsBuilding and UpdateMenuItems keeps returning early.
        /// </summary>
        private void Build()
        {
            _menuStripCollection.CreateMenus();
            _menuStripCollection.UpdateMenuItems();
            _menuStripState = MenuStripState.Normal;
        }

        private void StateOnStateChanged(object sender, System.EventArgs eventArgs)
        {
            // Every state change, whatever its kind, leads to a full refresh or rebuild of the
            // menus.
            Threading.ExecuteAction(UpdateMenuItems, _menuStrip);
        }
    }
}
