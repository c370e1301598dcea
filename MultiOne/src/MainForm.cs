/*
 * Hosts the main window and drives start-up. The constructor only builds controls. The Load
 * handler runs privileges, preferences, the cloud object, a splash-screen initializer and an
 * optional mode selector, then InitializeMultiOne sets up communication protocols, device layer,
 * plugins, traceability, connection settings and UI controllers in that order, each step relying
 * on fields set by the earlier ones. After start-up the form mostly reacts to events from the
 * communication layer, the network layout, the device layer and the static ParentUserForm status
 * event, and mirrors them into four status-strip items. A communication-mode change moves the
 * comm-layer and network-layout handlers to the newly selected protocol, and closing detaches
 * handlers, closes forms and stops communication services.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Cpp;
using Logging;
using MultiOne.Forms;
using MultiOne.Forms.Theme;
using MultiOne.MenuStrip;
using MultiOne.Privileges;
using LordeMex;
using PluginInterface;
using PluginManager;
using Utility;
using MultiOne.Utilities;

namespace MultiOne
{
    /// <summary>
    /// The service fields below stay null until InitializeMultiOne runs from the Load handler, so
    /// members that can run earlier guard them with null checks or null-conditional calls.
    /// </summary>
    public class MainForm : Form
    {
        private const CloudDatabase DATABASE = CloudDatabase.Cpp;

        /// <summary>
        /// Read only in InitCommunicationProtocols, where it is handed to the NFC communication
        /// factory.
        /// </summary>
        private const bool USE_SUPPORTED_READERS_ONLY = true;

        /// <summary>
        /// UpdateStatus applies the STOP speed when it hides the progress bar, and ProgressReceived
        /// applies the START speed when it shows it again; the designer also starts the marquee at
        /// START.
        /// </summary>
        private const int PROGRESS_BAR_ANIMATION_SPEED_STOP = 0;
        private const int PROGRESS_BAR_ANIMATION_SPEED_START = 75;

        /// <summary>
        /// The error logger is only passed on to FormController, while _logger receives the
        /// informational start-up messages and is shared with the cloud object, the initializer,
        /// FormData and MainController.
        /// </summary>
        private readonly ILogging _errorLogger;
        private readonly ILogging _logger;
        /// <summary>
        /// Used for the window icon in the Load handler and for constructing ApplicationState.
        /// </summary>
        private readonly ApplicationProfile _applicationProfile;
        /// <summary>
        /// InitPrivileges must run first in the Load handler, because the initializer, the feature
        /// check in InitializeMultiOne and the proxy update all read privileges from this
        /// controller.
        /// </summary>
        private readonly PrivilegesController _privilegesController;
        /// <summary>
        /// Attached to the status strip on mouse enter over the connection label and emptied on
        /// mouse leave; disposed in Dispose.
        /// </summary>
        private readonly ToolTip _statusToolTip = new ToolTip();

        /// <summary>
        /// Of these values, this form itself only tests SingleDriver, in DevicesLoadedEventHandler,
        /// to decide how the network panel is docked when devices load.
        /// </summary>
        public enum ApplicationMode
        {
            CommandsTab,
            QueryTab,
            FeaturesTab,
            SnifferTab,
            SchedulerTab,
            DataContainerTab,
            All,
            SingleDriver,
            Dali,
            DataContainers,
            DriverFeatures,
            Network,
            Diagnostics,
            OffLineConfig,
            Installer,
            TestFeature
        }

        /// <summary>
        /// Created in the Load handler right after preferences, because it takes the preferences
        /// manager; InitializeMultiOne, InitUiControllers and UpdateProxySettings all expect it to
        /// exist.
        /// </summary>
        private EcoFactoryLinkCloud _cloud;
        /// <summary>
        /// Created at the top of InitializeMultiOne and shared by reference with the settings,
        /// form, main and menu controllers, so they all see the same selected interface and main
        /// controller.
        /// </summary>
        private ApplicationState _state;
        /// <summary>
        /// True from the constructor until the end of InitializeMultiOne. While it is true, a
        /// communication-mode change skips ReInitializeForms and the menu update; those would
        /// otherwise hit a null _formController or _menuControl, which InitUiControllers only
        /// creates after the connection settings have been handled.
        /// </summary>
        private bool _isStarting;
        /// <summary>
        /// Set by the first progress event so the bar is shown once per operation; UpdateStatus
        /// clears it, so the next progress event shows the bar again.
        /// </summary>
        private bool _progressBarProgressStarted = false;

        /// <summary>
        /// Starts as a real DALI layout rather than null so InitNetworkLayout can always
        /// unsubscribe from the current layout before replacing it.
        /// </summary>
        private NetworkLayout.NetworkLayout _network = new NetworkLayout.NetworkLayout(NetworkLayout.ProtocolType.Dali);
        /// <summary>
        /// Singleton that owns one handler per protocol; _commLayer is the layer for the selected
        /// protocol and is replaced on every protocol switch, so its event handlers must be moved
        /// with it.
        /// </summary>
        private CommLayer.ICommunicationManager _commManager;
        private DeviceLayerInterface.IDeviceLayer _deviceLayer;
        private CommLayer.ICommunicationLayer _commLayer;
        /// <summary>
        /// Built from the communication manager, so InitTraceability must run after
        /// InitCommunicationProtocols; it is only handed on to FormController.
        /// </summary>
        private Traceability.ITraceabilityController _traceabilityController;
        private PreferencesManager _preferencesManager;
        private PluginManager.PluginManager _pluginManager;
        private FormController _formController;
        private MainController _mainControl;
        private MenuStripController _menuControl;

        private ZentevikMenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem actionsToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ZentevikToolStrip toolStrip1;
        private ZentevikStatusStrip statusStrip1;
        private MultiOneDockPanel dockPanel;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripStatusLabel communicationStatusLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripStatusLabel selectedDeviceLabel;
        private Panel pnlUpdateWidget;
        private ToolStripStatusLabel lblConnectionStatus;

        /// <summary>
        /// Raised at most once per subscription of the main controller, because
        /// RestartRequiredEvent detaches itself before raising it.
        /// </summary>
        internal event EventHandler RestartRequired;

        /// <summary>
        /// Only lightweight work happens here; everything that needs preferences, privileges or
        /// devices is deferred to the Load handler. _isStarting is set before any handler can run
        /// so early mode-change events skip form reinitialization.
        /// </summary>
        internal MainForm(ILogging errorLogger, ILogging logger, PrivilegesController privilegesController,
            ApplicationProfile applicationProfile)
        {
            _isStarting = true;
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
            _errorLogger = errorLogger;
            _logger = logger;
            _applicationProfile = applicationProfile;
            _privilegesController = privilegesController;
            Text = AssemblyInfo.GetApplicationTitle();
            InitializeUpdater();
        }

        /// <summary>
        /// Every read or write of the caption throws ObjectDisposedException once the form is
        /// disposed. Because the override is sealed, setting Text from the constructor cannot
        /// dispatch to a subclass override.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                CheckDisposedStatus();
                return base.Text;
            }

            set
            {
                CheckDisposedStatus();
                base.Text = value;
            }
        }

        /// <summary>
        /// Stops communication services when the manager exists; before InitializeMultiOne has run
        /// there is nothing to stop, hence the null-conditional call.
        /// </summary>
        internal void CleanUpForError()
        {
            CheckDisposedStatus();
            _commManager?.StopServices();
        }

        /// <summary>
        /// Handlers are detached first, so no status event reaches the status strip while forms are
        /// closing. StopServices runs on a new thread, which is a foreground thread by default, so
        /// the process does not end before it returns while the UI thread carries on closing. The
        /// sleep-mode call with true pairs with the false call made in InitPreferences.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            UnsubscribeToEvents();
            _formController?.CloseForms();

            Thread t = new Thread(() => _commManager.StopServices())
            {
                Name = "Closing"
            };
            t.Start();

            if (_preferencesManager.Preferences.PreventSleepMode)
            {
                _preferencesManager.UpdateThreadStateForSleepMode(true);
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Detaches the device-selected and restart handlers that InitializeMultiOne attached and
        /// the static ParentUserForm handler. A static event keeps every subscriber reachable, so
        /// leaving that handler attached would keep this form alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            _statusToolTip.Dispose();

            if (_deviceLayer != null)
            {
                _deviceLayer.DeviceSelectedEvent -= DevLayerDeviceSelectedEvent;
            }

            if (_mainControl != null)
            {
                _mainControl.RestartRequired -= RestartRequiredEvent;
            }

            ParentUserForm.CommunicationStatusEvent -= ParentUserFormCommunicationStatusEvent;
            _commManager?.StopServices();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared guard for Text and CleanUpForError; IsDisposed is true once Dispose has finished.
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Preferences are loaded before any handler is attached, so the loaded values themselves
        /// raise no mode-change or proxy events here. When PreventSleepMode is set, the thread
        /// state is changed with false at start-up and restored with true in OnClosing.
        /// </summary>
        private void InitPreferences()
        {
            // Init preferences
            _preferencesManager = new PreferencesManager();
            _preferencesManager.LoadPreferences();

            // Handle changes in preferences
            _preferencesManager.Preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
            _preferencesManager.ProxyPreferenceChanged += PreferencesManagerOnProxyPreferenceChanged;

            if (_preferencesManager.Preferences.PreventSleepMode)
            {
                _preferencesManager.UpdateThreadStateForSleepMode(false);
            }
        }

        /// <summary>
        /// Registers one handler for each of DALI, NFC, Zigbee and ArtNet with the singleton
        /// manager. This must precede InitTraceability and InitializeConnectionSettings, which look
        /// up handlers, network layouts and the layer for the selected protocol.
        /// </summary>
        private void InitCommunicationProtocols()
        {
            // Init communication protocol manager
            _commManager = CommLayer.CommunicationManager.Instance;
            var daliCommHandler = DaliCommunicationModule.DaliCommunicationFactory.CreateDaliCommHandler();
            _commManager.InitProtocol(CommLayerInterface.CommType.Dali, daliCommHandler);
            var nfcCommHandler = NfcCommunication.NfcCommunicationFactory.CreateNfcCommunicationModule(USE_SUPPORTED_READERS_ONLY);
            _commManager.InitProtocol(CommLayerInterface.CommType.Nfc, nfcCommHandler);
            var zigbeeCommHandler = ZigbeeCommunicationModule.ZigbeeFactory.CreateZigbeeCommHandler();
            _commManager.InitProtocol(CommLayerInterface.CommType.Zigbee, zigbeeCommHandler);
            var artnetCommHandler = ArtNetCommunicationLibrary.ArtNetCommunicationFactory.CreateArtNetCommunicationHandler();
            _commManager.InitProtocol(CommLayerInterface.CommType.ArtNet, artnetCommHandler);
        }

        private void InitTraceability()
        {
            _traceabilityController = new Traceability.TraceabilityController(_commManager);
        }

        /// <summary>
        /// GetInstance can throw DatabaseException; in that case the message is shown, _deviceLayer
        /// stays null and neither DevicesCleared nor DevicesLoaded is attached.
        /// </summary>
        private void InitDeviceLayer()
        {
            try
            {
                _deviceLayer = DevLayer.DeviceLayer.GetInstance;
            }
            catch (DatabaseHandler.DatabaseException)
            {
                // Display a warning message to inform the user that the local database
                // connection has failed and cannot be resolved through retries.
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);

                // There's not much that can be done here. If there is a need to exit
                // the application at this point it will need to be implemented.
                return;
            }

            _deviceLayer.DevicesCleared += DevicesCleared;
            // Attach DevicesLoadedEventHandler event
            _deviceLayer.DevicesLoaded += DevicesLoadedEventHandler;
        }

        /// <summary>
        /// Decides between connecting directly and showing the modal settings dialog. For DALI and
        /// NFC it compares the stored interface and port with what the manager resolves, adopts the
        /// resolved values when they can be used, and applies the ShowConnectionSettingsWindow
        /// rules. Any protocol then gets a fallback if its mode is unavailable. The node and
        /// connection handlers are attached before either connection path runs.
        /// </summary>
        private void InitializeConnectionSettings()
        {
            // Init connection settings form (second start of application)
            var settingsViewModel = new SettingsViewModel();
            var settingsController = new SettingsController(_preferencesManager, _commManager, settingsViewModel, _state);

            settingsController.InitConnectionSettings();
            bool showOptionsWindow = false;
            bool interfaceFound = false;
            bool protocolChanged = false;
            if (_preferencesManager.Preferences.SelectedProtocol == CommLayerInterface.CommType.Dali ||
                _preferencesManager.Preferences.SelectedProtocol == CommLayerInterface.CommType.Nfc)
            {
                _logger.Info("logging: Calling method to get interfaces");
                // The number of interfaces currently attached; later checks distinguish zero, one
                // and more than one interface.
                int interfacesConnected = _commManager.GetConnectedInterfaces().Count;
                // The WhenMissingInterfaces rule below fires only when the count is zero.
                bool isInterfaceConnected = interfacesConnected != 0;
                string interfaceStored =
                    settingsController.GetInterfaceFromSettings(settingsViewModel.CommunicationSettings);
                _logger.Info("logging: " + interfaceStored);
                string portStored =
                    settingsController.GetPortFromCommunicationSettings(settingsController.GetFileSettings());
                _logger.Info("logging Port: " + portStored);
                // Holds the protocol, interface and port as stored before any change. Tuple.Equals
                // compares items one by one, so stored (Dali, "IF1", "COM3") against a resolved
                // (Dali, "IF1", "COM4") counts as different and triggers Save and Refresh below.
                var connectionBeforeSettingsEvent
                    = new Tuple<CommLayerInterface.CommType, string, string>(
                        _preferencesManager.Preferences.SelectedProtocol, interfaceStored, portStored);
                var connectionSetting = _commManager.GetConnectionSettings(connectionBeforeSettingsEvent);

                // The handler is looked up by the resolved protocol in Item1, which may differ
                // from the stored SelectedProtocol.
                var protocolHandler = _commManager.GetCommunicationHandler(connectionSetting.Item1);
                // DALI with a missing resolved interface or port: with NeverOnStartUp the handler
                // is asked to detect both by passing empty strings and the connection is made
                // without a dialog; with any other setting the dialog is shown.
                if (_preferencesManager.Preferences.SelectedProtocol == CommLayerInterface.CommType.Dali &&
                    (string.IsNullOrEmpty(connectionSetting.Item2) || string.IsNullOrEmpty(connectionSetting.Item3)))
                {
                    if (_preferencesManager.Preferences.ShowConnectionSettingsWindow == ShowConnectionSettings.NeverOnStartUp)
                    {
                        // if interface & port are not found in the file, the application will detect / update interface and port
                        var communicationSetting = protocolHandler.ChangeInterfaceAndPortInSettings(string.Empty, string.Empty);
                        settingsViewModel.CommunicationSettings = communicationSetting;
                        settingsController.ConnectToProtocol();
                    }
                    else
                    {
                        showOptionsWindow = true;
                    }
                }
                else
                {
                    // When the stored port is not found, the dialog is only considered if more
                    // than one interface is attached and no settings were loaded, and even then
                    // not with NeverOnStartUp. With zero or one interface the else branch adopts
                    // the resolved settings instead. For example, one interface and a missing
                    // stored port still connects automatically.
                    bool foundPort = protocolHandler.FindSelectedPort(portStored, interfaceStored);
                    if (!foundPort && interfacesConnected > 1 && !settingsController.SettingsLoaded)
                    {
                        if (_preferencesManager.Preferences.ShowConnectionSettingsWindow !=
                            ShowConnectionSettings.NeverOnStartUp)
                        {
                            showOptionsWindow = true;
                        }
                    }
                    else
                    {
                        // The communication mode is derived from the resolved protocol, so a
                        // resolved protocol that differs from the stored one changes the mode, and
                        // the mode-change handler may run while _isStarting is still true.
                        _preferencesManager.Preferences.CommunicationMode =
                            _preferencesManager.Preferences.ConvertToCommunicationMode(connectionSetting.Item1);
                        _state.SelectedInterface = connectionSetting.Item2;
                        settingsController.SetSelectedProtocol(_preferencesManager.Preferences.CommunicationMode);
                        settingsController.SetPortToCommunicationSettings(connectionSetting.Item3);
                        if (!connectionBeforeSettingsEvent.Equals(connectionSetting))
                        {
                            settingsController.Save();
                            settingsController.Refresh();
                        }

                        // The handler rewrites its settings with the resolved interface and port
                        // before connecting, so the connection uses the same values that were
                        // saved above.
                        var communicationSetting = protocolHandler.ChangeInterfaceAndPortInSettings(connectionSetting.Item2, connectionSetting.Item3);
                        settingsViewModel.CommunicationSettings = communicationSetting;
                        settingsController.ConnectToProtocol();
                        var connectionStatus = protocolHandler.GetConnectionStatus();
                        // Only a Connected status counts; on the DALI auto-detect path and the
                        // dialog path interfaceFound stays false.
                        interfaceFound = connectionStatus.InterfaceConnectionStatus == CommLayerInterface.InterfaceConnectionStatus.Connected;
                    }
                }
                // Three further rules can each request the dialog, combined with OR.
                // WhenMissingInterfaces fires for more than one interface with an unfound port, or
                // for no interface at all. OnlyWhenNoInterface fires when the connection did not
                // reach Connected and no settings were loaded. For example, OnlyWhenNoInterface, a
                // failed connect and SettingsLoaded false open the dialog.
                if (!showOptionsWindow)
                {
                    // FindSelectedPort is called again here with the same stored port and
                    // interface rather than reusing the earlier result.
                    showOptionsWindow = _preferencesManager.Preferences.ShowConnectionSettingsWindow == ShowConnectionSettings.WhenMissingInterfaces && interfacesConnected > 1 && !protocolHandler.FindSelectedPort(portStored, interfaceStored);
                    showOptionsWindow =
                        showOptionsWindow ||
                        _preferencesManager.Preferences.ShowConnectionSettingsWindow ==
                        ShowConnectionSettings.WhenMissingInterfaces && !isInterfaceConnected;
                    showOptionsWindow = showOptionsWindow || !interfaceFound &&
                        !settingsController.SettingsLoaded &&
                        _preferencesManager.Preferences.ShowConnectionSettingsWindow ==
                        ShowConnectionSettings.OnlyWhenNoInterface;
                }
            }

            // Runs for every protocol, not just DALI and NFC. If the current mode is not among
            // AvailableProtocols, the first available protocol is chosen and connected, and the
            // dialog is forced below. That fallback requires AvailableProtocols to hold at least
            // one entry.
            if (!showOptionsWindow)
            {
                protocolChanged = !settingsViewModel.AvailableProtocols.Any(a => a == _preferencesManager.Preferences.CommunicationMode);
                if (protocolChanged)
                {
                    _preferencesManager.Preferences.CommunicationMode = settingsViewModel.AvailableProtocols[0];
                    settingsController.SetSelectedProtocol(_preferencesManager.Preferences.CommunicationMode);
                    settingsController.ConnectToProtocol();
                    settingsController.Refresh();
                    settingsController.ForceFileSave = true;
                }
            }

            // Node-selection changes for the selected protocol update the device label and menu
            // from here on.
            _commManager.GetNetworkLayout(_preferencesManager.Preferences.SelectedProtocol).SelectedNodeChanged += SelectedNodeHasChangedEventHandler;
            // The layer returned here receives the connection and progress handlers;
            // PreferencesOnCommunicationModeChanged and UnsubscribeToEvents detach them from this
            // same field.
            _commLayer = _commManager.SwitchToProtocol(_preferencesManager.Preferences.SelectedProtocol);
            _commLayer.ConnectionStatusChanged += OnConnectionStatusChanged;
            _commLayer.ProgressReceiver += ProgressReceived;

            // The dialog opens with AlwaysOnStartUp, after a protocol fallback, or when the rules
            // above asked for it. It is modal with this form as owner, and the connection label is
            // refreshed once it closes, whatever was done in it.
            if (_preferencesManager.Preferences.ShowConnectionSettingsWindow ==
                ShowConnectionSettings.AlwaysOnStartUp || protocolChanged || showOptionsWindow)
            {
                using (SettingsForm settingsForm = new SettingsForm(settingsViewModel, settingsController))
                {
                    // Show the windows and populate the values
                    settingsForm.ShowDialog(this);
                }

                UpdateConnectionStatus();
            }
            else
            {
                // A connect result other than FirmwareVersionMissMatchTooLow is not checked here; the status
                // label is refreshed through ConnectionStatusChanged.
                var result = _commLayer.Connect();

                // Wrong firmware version, don't connect
                if (result == CommLayerInterface.InterfaceConnectionStatus.FirmwareVersionMissMatchTooLow)
                {
                    var version = _commLayer.GetVersion();
                    ZentevikMessageBox.Show(this,
                        string.Format(SettingsFormStrings.IncorrectFirmware, version),
                        SettingsFormStrings.IncorrectFirmwareTitle);
                    _commLayer.Disconnect();
                }
            }
        }

        /// <summary>
        /// Clears the selected-device label whenever the device layer reports that its devices were
        /// cleared.
        /// </summary>
        private void DevicesCleared(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(() => selectedDeviceLabel.Text = string.Empty, this);
        }

        /// <summary>
        /// Each plugin is initialized with the dependencies it declares. A MissingMemberException
        /// only sets the plugin's error text; whether that text is reported depends on IsLoaded
        /// afterwards. Messages of all unloaded plugins are joined with Environment.NewLine into
        /// one box, so failures with texts A and B show as two lines. A PluginException escaping
        /// the loop or the constructor shows its own message instead.
        /// </summary>
        private void InitPluginManager()
        {
            try
            {
                StringBuilder errors = new StringBuilder(string.Empty);
                _pluginManager = new PluginManager.PluginManager();
                // Check all dependencies for specific plugin and initialize plugin
                foreach (var plugin in _pluginManager.Plugins)
                {
                    var dependencyDict = CollectPluginDependencies(plugin, _deviceLayer);
                    try
                    {
                        plugin.Initialize(dependencyDict);
                    }
                    catch (MissingMemberException)
                    {
                        plugin.ErrorMessage = string.Format(Languages.Resources.MultiOneStrings.PluginCouldNotBeLoaded, plugin.Name);
                    }
                    if (!plugin.IsLoaded)
                    {
                        if (string.IsNullOrEmpty(errors.ToString()))
                        {
                            errors.Append(plugin.ErrorMessage);
                        }
                        else
                        {
                            errors.Append(Environment.NewLine + plugin.ErrorMessage);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(errors.ToString()))
                {
                    ZentevikMessageBox.Show(errors.ToString(), Strings.Error_UnableToLoadPlugins);
                }
            }
            catch (PluginException e)
            {
                ZentevikMessageBox.Show(e.Message, Strings.Error_UnableToLoadPlugins);
            }
        }

        /// <summary>
        /// Only the DeviceLayer dependency is supplied; any other declared dependency gets no
        /// entry. A plugin listing DeviceLayer twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<PluginDependency, object> CollectPluginDependencies(IMultiOnePlugin plugin, DeviceLayerInterface.IDeviceLayer deviceLayer)
        {
            Dictionary<PluginDependency, object> dependencyDict = new Dictionary<PluginDependency, object>();
            foreach (var dependency in plugin.Dependencies)
            {
                switch (dependency)
                {
                    case PluginDependency.DeviceLayer:
                        {
                            dependencyDict.Add(PluginDependency.DeviceLayer, deviceLayer);
                            break;
                        }
                }
            }

            return dependencyDict;
        }

        /// <summary>
        /// Needs _pluginManager, _state, _cloud and the device and comm services to exist. Forms
        /// are built before MainController, which takes the form controller, and the main
        /// controller is registered with the state before the menu controller builds items from
        /// both. The UpdateMenuItems handler is attached before BuildMenuItems, and form visibility
        /// is applied only once all forms exist.
        /// </summary>
        private void InitUiControllers()
        {
            // Set the MainForm to the MdiContainer
            IsMdiContainer = true;

            _formController =
                new FormController(_privilegesController, _errorLogger, _traceabilityController, this, _pluginManager, dockPanel, _state);
            // These services are handed to every built form; FocusDelegate lets a form report
            // itself as the active document through SetActiveDocument.
            FormData sharedData = new FormData
            {
                DeviceLayer = _deviceLayer,
                CommManager = _commManager,
                PreferencesManager = _preferencesManager,
                FocusDelegate = SetActiveDocument,
                Logger = _logger
            };
            _formController.BuildForms(sharedData, _cloud.CloudDatabaseHandler);
            _mainControl = new MainController(_privilegesController, _formController, _preferencesManager, _commManager, _cloud.CloudDatabaseHandler, _state, this, _pluginManager, _cloud.Cpp, _cloud.ComponentCloud, _logger);
            _mainControl.CloseCalledEvent += CloseEventHandler;
            _state.SetMainController(_mainControl);

            // Init main window
            _menuControl = new MenuStripController(menuStrip1, toolStrip1, _state, _preferencesManager.Preferences, _commManager, this);
            _formController.UpdateMenuItems += UpdateMenuItems;
            _menuControl.BuildMenuItems(_mainControl, _formController);

            // Update the form visibility after the initialization of forms
            _formController.UpdateFormVisibility();
            CreateUpdaterWidget();

            // Clears the designer placeholder texts "status" and "device" before any status is
            // known.
            communicationStatusLabel.Text = string.Empty;
            selectedDeviceLabel.Text = string.Empty;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// BuildForms runs before MainController is constructed, so a focus callback made while
        /// forms are being built is ignored rather than dereferencing a null controller.
        /// </summary>
        private void SetActiveDocument(ParentUserForm form)
        {
            if (_mainControl != null)
            {
                _mainControl.ActiveDocument = form;
            }
        }

        /// <summary>
        /// Menu refresh requested by the form controller, run through ExecuteAction with this form
        /// as target.
        /// </summary>
        private void UpdateMenuItems(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(_menuControl.UpdateMenuItems, this);
        }

        /// <summary>
        /// A node change in the network layout refreshes both the device label and the menu items.
        /// </summary>
        private void SelectedNodeHasChangedEventHandler(object sender, EventArgs e)
        {
            UpdateSelectedDevice();
            // Update the MenuStrip items
            Utility.Threading.ExecuteAction(_menuControl.UpdateMenuItems, this);
        }

        /// <summary>
        /// Handlers leave the old layer before the switch and are attached to the returned layer
        /// afterwards. Because detach always precedes attach, each handler stays attached exactly
        /// once even when SwitchToProtocol returns the same instance. After start-up, forms are
        /// reinitialized and the menu refreshed; the label, connection status and selected device
        /// are then read from the new protocol.
        /// </summary>
        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs eventArgs)
        {
            if (_commLayer != null)
            {
                _commLayer.ProgressReceiver -= ProgressReceived;
                _commLayer.ConnectionStatusChanged -= OnConnectionStatusChanged;
            }

            if (!_isStarting)
            {
                _formController.ReInitializeForms();
                Utility.Threading.ExecuteAction(_menuControl.UpdateMenuItems, this);
            }
            _commLayer = _commManager.SwitchToProtocol(_preferencesManager.Preferences.SelectedProtocol);
            InitNetworkLayout();
            string protocol = GuiUtility.GetDisplayableProtocolString(_preferencesManager.Preferences.CommunicationMode);
            Utility.Threading.ExecuteAction(() => lblConnectionStatus.Text = protocol, this);
            _commLayer.ProgressReceiver += ProgressReceived;
            _commLayer.ConnectionStatusChanged += OnConnectionStatusChanged;

            UpdateConnectionStatus();
            UpdateSelectedDevice();
        }

        private void PreferencesManagerOnProxyPreferenceChanged(object sender, EventArgs eventArgs)
        {
            UpdateProxySettings();
        }

        private void UpdateProxySettings()
        {
            if (!(_preferencesManager?.Preferences is null) )
            {
                string proxy2 = null;
                if (_preferencesManager.Preferences.ProxyEnabled)
                {
                    string address = _preferencesManager.Preferences.ProxyAddress;
                    string port = _preferencesManager.Preferences.ProxyPort.ToString();


                    string http = "http://";
                    string https = "https://";

                    if (!address.Contains(http) && !address.Contains(https))
                    {
                        proxy2 = http + address + ":" + port;
                    }
                    else
                    {
                        proxy2 = address + ":" + port;
                    }
                }

                PrivilegesWrapper.ProxyResult proxyResult = _privilegesController.UpdateProxy(proxy2);
                if (proxyResult != PrivilegesWrapper.ProxyResult.Success)
                {
                    Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, "Error updating the proxy settings", "Proxy settings"), this);
                }

                _cloud.SetProxySettings(_preferencesManager.Preferences.ProxyEnabled, _preferencesManager.Preferences.ProxyAddress,
                                       _preferencesManager.Preferences.ProxyPort);
                _cloud.DownloadFactoryLinkData(_privilegesController);
            }
        }

        /// <summary>
        /// Re-reads the full status from _commLayer instead of using the event arguments.
        /// </summary>
        private void OnConnectionStatusChanged(object sender, CommLayerInterface.ConnectionEventArgs e)
        {
            UpdateConnectionStatus();
        }

        /// <summary>
        /// Detaches from the layout held in _network before replacing it with the selected
        /// protocol's layout, so node changes from the previous protocol no longer update the
        /// label.
        /// </summary>
        private void InitNetworkLayout()
        {
            _network.SelectedNodeChanged -= SelectedNodeHasChangedEventHandler;
            _network = _commManager.GetNetworkLayout(_preferencesManager.Preferences.SelectedProtocol);
            _network.SelectedNodeChanged += SelectedNodeHasChangedEventHandler;
        }

        private void InitializeUpdater()
        {
            // Currently nothing is implemented in this method.
        }

        /// <summary>
        /// The update panel is created by the designer but kept hidden.
        /// </summary>
        private void CreateUpdaterWidget()
        {
            pnlUpdateWidget.Visible = false;
        }

        private void AutomaticUpdaterOnCloseAppNow(object sender, EventArgs eventArgs)
        {
            ExitApplication();
        }

        /// <summary>
        /// Raised by MainController when it asks the window to close; Close then runs OnClosing.
        /// </summary>
        private void CloseEventHandler(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reverses the comm-layer, device-layer and static status subscriptions. Removing a newly
        /// built delegate works because delegates are compared by target and method, not by
        /// reference.
        /// </summary>
        private void UnsubscribeToEvents()
        {
            // Unsubscribe event listeners from Dispatcher (in the communication layer)
            if (_commLayer != null)
            {
                _commLayer.ProgressReceiver -= new EventHandler<CommLayer.ProgressStatusEventArgs>(ProgressReceived);
                _commLayer.ConnectionStatusChanged -= OnConnectionStatusChanged;
            }

            if (_deviceLayer != null)
            {
                _deviceLayer.DeviceSelectedEvent -= DevLayerDeviceSelectedEvent;
                _deviceLayer.DevicesLoaded -= DevicesLoadedEventHandler;
            }

            ParentUserForm.CommunicationStatusEvent -= ParentUserFormCommunicationStatusEvent;
        }

        /// <summary>
        /// The static status event can be raised by any ParentUserForm; UpdateStatus writes
        /// controls directly, so it is run through ExecuteAction.
        /// </summary>
        private void ParentUserFormCommunicationStatusEvent(object sender, CommunicationStatusEventArgs e)
        {
            Utility.Threading.ExecuteAction(() => UpdateStatus(e), this);
        }
        /// <summary>
        /// A DeviceNode is shown through its ToString, any other node through its address, and no
        /// selected node clears the label. The label is made visible only on the device path, and a
        /// null layout leaves it untouched.
        /// </summary>
        private void UpdateSelectedDevice()
        {
            NetworkLayout.NetworkLayout network = _commManager.GetNetworkLayout(_preferencesManager.Preferences.SelectedProtocol);
            if (network != null)
            {
                NetworkLayout.NetworkNode node = network.SelectedNode;
                if (node != null)
                {
                    string deviceLabelText = node is NetworkLayout.DeviceNode ? node.ToString() : node.Address.ToString();
                    Utility.Threading.ExecuteAction(() => selectedDeviceLabel.Text = deviceLabelText, this);
                    Utility.Threading.ExecuteAction(() => selectedDeviceLabel.Visible = true, this);
                }
                else
                {
                    Utility.Threading.ExecuteAction(() => selectedDeviceLabel.Text = string.Empty, this);
                }
            }
        }

        /// <summary>
        /// Ends a progress phase: the flag is reset, the marquee stopped and hidden, and the status
        /// label shown again. Succes shows "Status: OK" with the OK icon, Failed shows the event
        /// message with the error icon, and every other result shows the message with the warning
        /// icon.
        /// </summary>
        private void UpdateStatus(CommunicationStatusEventArgs e)
        {
            _progressBarProgressStarted = false;
            toolStripProgressBar1.MarqueeAnimationSpeed = PROGRESS_BAR_ANIMATION_SPEED_STOP;
            toolStripProgressBar1.Visible = false;
            communicationStatusLabel.Visible = true;
            // The communication status has changed
            string displayMessage = e.Result == ParentUserForm.ComResult.Succes ? "Status: OK" : e.Message;
            Bitmap displayIcon;
            switch (e.Result)
            {
                case ParentUserForm.ComResult.Succes:
                    displayIcon = Properties.Resources.communicationOk;
                    break;
                case ParentUserForm.ComResult.Failed:
                    displayIcon = Properties.Resources.commnicationError;
                    break;
                default:
                    displayIcon = Properties.Resources.communicationWarning;
                    break;
            }
            communicationStatusLabel.Image = displayIcon;
            communicationStatusLabel.Text = displayMessage;
        }
        /// <summary>
        /// Both Connected and Disconnected take the OK icon and "Connected" text; every other
        /// status takes the error icon and "Not connected". Interface and port are appended only
        /// when non-empty: interface "IF1" and port "COM3" give "Connected: IF1 (COM3)", and both
        /// empty give "Connected". The three label updates are queued through ExecuteActionAsync.
        /// </summary>
        private void UpdateConnectionStatus()
        {

            CommLayerInterface.ConnectionStatus status = _commLayer.GetConnectionStatus();
            string displayInterface = status.ConnectedInterface;
            string displayPort = status.ConnectedPort;
            string protocol = GuiUtility.GetDisplayableProtocolString(_preferencesManager.Preferences.CommunicationMode);

            Bitmap displayIcon;
            string toolTipText;

            switch (status.InterfaceConnectionStatus)
            {
                case CommLayerInterface.InterfaceConnectionStatus.Connected:
                case CommLayerInterface.InterfaceConnectionStatus.Disconnected:
                    displayIcon = Properties.Resources.connectionOk;
                    toolTipText = "Connected";
                    break;
                default:
                    displayIcon = Properties.Resources.connectionError;
                    toolTipText = "Not connected";
                    break;
            }
            toolTipText += (!String.IsNullOrEmpty(displayInterface) ? ": " + displayInterface : String.Empty) + (!String.IsNullOrEmpty(displayPort) ? " (" + displayPort + ")" : String.Empty);

            Utility.Threading.ExecuteActionAsync(() => lblConnectionStatus.Text = protocol, this);
            Utility.Threading.ExecuteActionAsync(() => lblConnectionStatus.Image = displayIcon, this);
            Utility.Threading.ExecuteActionAsync(() => lblConnectionStatus.ToolTipText = toolTipText, this);
        }

        /// <summary>
        /// Every progress event hides the status label, but only the first after a reset shows and
        /// starts the bar. The flag is tested and set on the calling thread while the control
        /// changes are queued asynchronously.
        /// </summary>
        private void ProgressReceived(object sender,
            CommLayer.ProgressStatusEventArgs e)
        {
            Utility.Threading.ExecuteActionAsync(() => communicationStatusLabel.Text = string.Empty, this);
            Utility.Threading.ExecuteActionAsync(() => communicationStatusLabel.Visible = false, this);
            if (!_progressBarProgressStarted)
            {
                _progressBarProgressStarted = true;
                Utility.Threading.ExecuteActionAsync(() => toolStripProgressBar1.Visible = true, this);
                Utility.Threading.ExecuteActionAsync(() => toolStripProgressBar1.MarqueeAnimationSpeed = PROGRESS_BAR_ANIMATION_SPEED_START, this);
            }
        }

        /// <summary>
        /// In SingleDriver mode, more than one device docks the network panel on the left, shows a
        /// message and skips selection. Exactly one device puts the panel in auto-hide. Otherwise,
        /// if the root has children, the first DeviceNode found depth-first is selected, or the
        /// root when there are no devices or no device node is found. The same node is set in the
        /// layout and in the device layer.
        /// </summary>
        private void DevicesLoadedEventHandler(object sender, EventArgs e)
        {
            List<DeviceLayerInterface.IDevice> devices = _deviceLayer.GetPhysicalDevices();
            if (devices.Count > 1 && _preferencesManager.Preferences.ApplicationMode == ApplicationMode.SingleDriver)
            {
                Utility.Threading.ExecuteAction(() => _formController.Show(MultiOnePanels.Network, WeifenLuo.WinFormsUI.Docking.DockState.DockLeft), this);
                ZentevikMessageBox.Show("Multiple devices were found. Use the Network Explorer to select a device.");
            }
            else
            {
                if (devices.Count == 1 && _preferencesManager.Preferences.ApplicationMode == ApplicationMode.SingleDriver)
                {
                    Utility.Threading.ExecuteAction(() => _formController.Show(MultiOnePanels.Network, WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide), this);
                }

                NetworkLayout.NetworkLayout network = _commManager.GetNetworkLayout(_preferencesManager.Preferences.SelectedProtocol);
                if (network.Root.Nodes.Any())
                {
                    NetworkLayout.NetworkNode selectedNode = network.Root;
                    if (devices.Count > 0)
                    {
                        NetworkLayout.DeviceNode deviceNode = GetFirstDeviceNodeFromNodesRecursive(network.Root);
                        if (deviceNode != null)
                        {
                            selectedNode = deviceNode;
                        }
                    }

                    network.SelectedNode = selectedNode;

                    // Update the device layer to represent the selected node.
                    // If the operation fails, then display an error message.
                    try
                    {
                        _deviceLayer.SetSelectedDevice(selectedNode);
                    }
                    catch (DatabaseHandler.DatabaseException)
                    {
                        ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
                    }
                }
            }
        }

        /// <summary>
        /// Get the first DeviceNode from recursive through Node structure
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private NetworkLayout.DeviceNode GetFirstDeviceNodeFromNodesRecursive(NetworkLayout.NetworkNode nodes)
        {
            // The search descends into the first child that has nodes and returns whatever that
            // yields, null included, so later siblings are only examined while earlier ones have
            // no children. For example, with children [empty group with subgroups, Device B], B is
            // never reached.
            foreach (NetworkLayout.NetworkNode node in nodes.Nodes)
            {
                if (node.HasNodes)
                {
                    return GetFirstDeviceNodeFromNodesRecursive(node);
                }

                NetworkLayout.DeviceNode deviceNode = node as NetworkLayout.DeviceNode;
                if (deviceNode != null)
                {
                    return deviceNode;
                }
            }

            return null;
        }
        /// <summary>
        /// A device selected through the device layer refreshes the label and the menu, like a node
        /// change in the layout.
        /// </summary>
        private void DevLayerDeviceSelectedEvent(object sender, EventArgs e)
        {
            UpdateSelectedDevice();
            Utility.Threading.ExecuteAction(_menuControl.UpdateMenuItems, this);
        }


        /// <summary>
        /// Runs after Load has finished and the window is first shown. The firmware check for the
        /// selected protocol happens before the automatic scan starts, and both need the services
        /// created in InitializeMultiOne.
        /// </summary>
        private void MainFormShown(object sender, EventArgs e)
        {
            FirmwareUpdate.FirmwareUpdateController firmwareUpdateController = new MultiOne.FirmwareUpdate.FirmwareUpdateController();
            firmwareUpdateController.UpdateFirmware(_commManager , _preferencesManager.Preferences.SelectedProtocol, this);

            _mainControl.InitAutomaticScan();
        }

        /// <summary>
        /// A ToolStripStatusLabel is not a Control, so the tooltip is attached to the status strip
        /// and takes the label's text. AutoPopDelay is in milliseconds, so 32766 keeps it up for
        /// about 33 seconds.
        /// </summary>
        private void LblConnectionStatusMouseEnter(object sender, EventArgs e)
        {
            _statusToolTip.ShowAlways = true;
            _statusToolTip.AutoPopDelay = 32766;
            _statusToolTip.SetToolTip(statusStrip1,lblConnectionStatus.ToolTipText);
        }

        /// <summary>
        /// Removes the text set on mouse enter so the rest of the status strip shows no connection
        /// tooltip.
        /// </summary>
        private void LblConnectionStatusMouseLeave(object sender, EventArgs e)
        {
            _statusToolTip.RemoveAll();
        }

        private void MainFormOnLoad(object sender, EventArgs e)
        {
            // Mono raises Load again when ShowInTaskbar below recreates the handle; .NET raises it once.
            Load -= MainFormOnLoad;

            #region privileges

            // Privileges must be ready before the initializer, the feature check and the proxy
            // update read them.
            _privilegesController.InitPrivileges();

            #endregion

            #region icon

            Icon = GuiUtility.GetApplicationIcon(_applicationProfile);

            #endregion

            #region preferences

            InitPreferences();
            // Created before the initializer so InitializeMultiOne and the proxy handler can use
            // it; it depends on the preferences loaded just above.
            _cloud = new EcoFactoryLinkCloud(_logger, CloudDatabase.Cpp, _preferencesManager);
            #endregion

            #region Splash Screen & Loading MultiOne

            InitializeMultiOne initializer = new InitializeMultiOne(_privilegesController, Icon, _preferencesManager.Preferences, _logger);

            try
            {
                // A false result from Initialize, or cancelling the mode selector, ends the
                // application without building any services.
                if (initializer.Initialize())
                {
                    bool exit = false;
                    if (_preferencesManager.Preferences.ShowModeSelectorWindow)
                    {
                        using (ModeSelector modeSelector =
                            new ModeSelector(_preferencesManager, AssemblyInfo.GetApplicationTitle(), true))
                        {
                            if (modeSelector.ShowDialog() != DialogResult.OK)
                            {
                                // If the user decided to quit, then exit the application.
                                exit = true;
                            }
                        }
                    }

                    if (!exit)
                    {
                        // initialize MultiOne
                        InitializeMultiOne();
                        // Closing the splash screen here hides it before the window appears; the
                        // finally block closes it again so it also goes away when initialization
                        // throws.
                        initializer.CloseSplashScreen();
                        ShowInTaskbar = true;
                        WindowState = _preferencesManager.Preferences.StartMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
                        BringToFront();
                    }
                    else
                    {
                        ExitApplication();
                    }
                }
                else
                {
                    ExitApplication();
                }
            }
            finally
            {
                initializer.CloseSplashScreen();
            }

            #endregion
        }
        /// <summary>
        /// Application.Exit does not stop the calling method, so callers that still have work after
        /// it must return themselves.
        /// </summary>
        private void ExitApplication()
        {
            WindowState = FormWindowState.Minimized;
            System.Windows.Forms.Application.Exit();
        }
        /// <summary>
        /// Creates the shared state first, then checks the cloud for the privileged feature. It
        /// then builds services in dependency order: protocols before device layer and
        /// traceability, device layer before plugins, connection settings before UI controllers.
        /// Event handlers that touch the menu or main controller are attached only after those
        /// exist, and _isStarting is cleared last.
        /// </summary>
        private void InitializeMultiOne()
        {
            _state = new ApplicationState(_preferencesManager, _applicationProfile);

            if (_privilegesController.Privileges.ShowAllowedOnFeature(PrivilegesWrapper.Feature.FactoryLink))
            {
                if (!_cloud.InitEcoFactoryLinkCloud(_privilegesController))
                {
                    ZentevikMessageBox.Show(this, Strings.CustomApiUrlMessage, Strings.CustomApiUrlTitle, MessageBoxButtons.OK);
                    // Return is needed because ExitApplication only asks the application to exit;
                    // without it the remaining services would still be built.
                    ExitApplication();
                    return;
                }
            }


            InitCommunicationProtocols();
            InitDeviceLayer();
            InitPluginManager();
            InitTraceability();
            InitializeConnectionSettings();
            InitUiControllers();

            // Downloads data once the UI controllers exist; UpdateProxySettings repeats this call
            // after a proxy change.
            _cloud.DownloadFactoryLinkData(_privilegesController);

            _deviceLayer.DeviceSelectedEvent += DevLayerDeviceSelectedEvent;
            _mainControl.RestartRequired += RestartRequiredEvent;
            ParentUserForm.CommunicationStatusEvent += ParentUserFormCommunicationStatusEvent;

            _isStarting = false;
        }

        /// <summary>
        /// Detaches before raising RestartRequired, so a repeated request from the same main
        /// controller is forwarded only once.
        /// </summary>
        private void RestartRequiredEvent(object sender, EventArgs e)
        {
            _mainControl.RestartRequired -= RestartRequiredEvent;
            InvokeRestartRequired();
        }

        private void InvokeRestartRequired()
        {
            RestartRequired?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Designer layout: the strips and docking panel are created with suspended layout and
        /// share the same grey and white colors. Controls added later are docked first in WinForms,
        /// so the strips, added after dockPanel, take their edges before its Fill takes the
        /// remaining area. Load and Shown handlers are wired here, and the minimum size is 800 by
        /// 600.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            menuStrip1 = new ZentevikMenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            actionsToolStripMenuItem = new ToolStripMenuItem();
            viewToolStripMenuItem = new ToolStripMenuItem();
            toolsToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStrip1 = new ZentevikToolStrip();
            toolStripSeparator4 = new ToolStripSeparator();
            statusStrip1 = new ZentevikStatusStrip();
            selectedDeviceLabel = new ToolStripStatusLabel();
            toolStripProgressBar1 = new ToolStripProgressBar();
            communicationStatusLabel = new ToolStripStatusLabel();
            lblConnectionStatus = new ToolStripStatusLabel();
            pnlUpdateWidget = new Panel();
            dockPanel = new MultiOneDockPanel();
            menuStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();

            menuStrip1.BackColor = Color.FromArgb(100, 100, 100);
            menuStrip1.ForeColor = Color.FromArgb(255, 255, 255);
            menuStrip1.Items.AddRange(new ToolStripItem[]
            {
                fileToolStripMenuItem,
                actionsToolStripMenuItem,
                viewToolStripMenuItem,
                toolsToolStripMenuItem,
                helpToolStripMenuItem
            });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Padding = new Padding(0);
            menuStrip1.Size = new Size(792, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";

            fileToolStripMenuItem.BackColor = Color.FromArgb(100, 100, 100);
            fileToolStripMenuItem.ForeColor = Color.FromArgb(255, 255, 255);
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 24);
            fileToolStripMenuItem.Text = "&File";

            actionsToolStripMenuItem.BackColor = Color.FromArgb(100, 100, 100);
            actionsToolStripMenuItem.ForeColor = Color.FromArgb(255, 255, 255);
            actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            actionsToolStripMenuItem.Size = new Size(59, 24);
            actionsToolStripMenuItem.Text = "&Actions";

            viewToolStripMenuItem.BackColor = Color.FromArgb(100, 100, 100);
            viewToolStripMenuItem.ForeColor = Color.FromArgb(255, 255, 255);
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            viewToolStripMenuItem.Size = new Size(44, 24);
            viewToolStripMenuItem.Text = "&View";

            toolsToolStripMenuItem.BackColor = Color.FromArgb(100, 100, 100);
            toolsToolStripMenuItem.ForeColor = Color.FromArgb(255, 255, 255);
            toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            toolsToolStripMenuItem.Size = new Size(47, 24);
            toolsToolStripMenuItem.Text = "&Tools";

            helpToolStripMenuItem.BackColor = Color.FromArgb(100, 100, 100);
            helpToolStripMenuItem.ForeColor = Color.FromArgb(255, 255, 255);
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size(44, 24);
            helpToolStripMenuItem.Text = "&Help";

            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 6);

            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 6);

            toolStrip1.BackColor = Color.FromArgb(100, 100, 100);
            toolStrip1.ForeColor = Color.FromArgb(255, 255, 255);
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Location = new Point(0, 24);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(792, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";

            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(6, 25);

            statusStrip1.BackColor = Color.FromArgb(100, 100, 100);
            statusStrip1.ForeColor = Color.FromArgb(255, 255, 255);
            statusStrip1.Items.AddRange(new ToolStripItem[]
            {
                selectedDeviceLabel,
                toolStripProgressBar1,
                communicationStatusLabel,
                lblConnectionStatus
            });
            statusStrip1.Location = new Point(0, 549);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(792, 24);
            statusStrip1.SizingGrip = false;
            statusStrip1.Stretch = false;
            statusStrip1.TabIndex = 2;
            statusStrip1.Text = "statusStrip1";

            selectedDeviceLabel.ForeColor = Color.FromArgb(255, 255, 255);
            selectedDeviceLabel.Name = "selectedDeviceLabel";
            selectedDeviceLabel.Size = new Size(565, 19);
            selectedDeviceLabel.Spring = true;
            selectedDeviceLabel.Text = "device";
            selectedDeviceLabel.TextAlign = ContentAlignment.MiddleLeft;

            toolStripProgressBar1.AutoSize = false;
            toolStripProgressBar1.MarqueeAnimationSpeed = PROGRESS_BAR_ANIMATION_SPEED_START;
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new Size(100, 18);
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripProgressBar1.Visible = false;

            communicationStatusLabel.ForeColor = Color.FromArgb(255, 255, 255);
            communicationStatusLabel.ImageAlign = ContentAlignment.MiddleLeft;
            communicationStatusLabel.ImageScaling = ToolStripItemImageScaling.None;
            communicationStatusLabel.Name = "communicationStatusLabel";
            communicationStatusLabel.Padding = new Padding(0, 0, 5, 0);
            communicationStatusLabel.Size = new Size(43, 19);
            communicationStatusLabel.Text = "status";
            communicationStatusLabel.TextImageRelation = TextImageRelation.TextBeforeImage;

            lblConnectionStatus.AutoToolTip = true;
            lblConnectionStatus.BorderSides = ToolStripStatusLabelBorderSides.Left;
            lblConnectionStatus.ForeColor = Color.FromArgb(255, 255, 255);
            lblConnectionStatus.ImageAlign = ContentAlignment.MiddleRight;
            lblConnectionStatus.ImageScaling = ToolStripItemImageScaling.None;
            lblConnectionStatus.Name = "lblConnectionStatus";
            lblConnectionStatus.Size = new Size(36, 19);
            lblConnectionStatus.Text = "DALI";
            lblConnectionStatus.TextImageRelation = TextImageRelation.TextBeforeImage;
            lblConnectionStatus.MouseEnter += LblConnectionStatusMouseEnter;
            lblConnectionStatus.MouseLeave += LblConnectionStatusMouseLeave;

            pnlUpdateWidget.BackColor = Color.FromArgb(100, 100, 100);
            pnlUpdateWidget.Location = new Point(224, 3);
            pnlUpdateWidget.Name = "pnlUpdateWidget";
            pnlUpdateWidget.Size = new Size(204, 24);
            pnlUpdateWidget.TabIndex = 4;

            dockPanel.BackColor = Color.White;
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DockBackColor = Color.White;
            dockPanel.DockLeftPortion = 0.26;
            dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            dockPanel.Location = new Point(0, 49);
            dockPanel.Name = "dockPanel";
            dockPanel.Size = new Size(792, 500);
            dockPanel.TabIndex = 3;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(792, 573);
            Controls.Add(pnlUpdateWidget);
            Controls.Add(dockPanel);
            Controls.Add(statusStrip1);
            Controls.Add(toolStrip1);
            Controls.Add(menuStrip1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            MinimumSize = new Size(800, 600);
            Name = "MainForm";
            Load += MainFormOnLoad;
            Shown += MainFormShown;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
