/*
 * Builds the dockable panels of the main window and decides which of them exist and which are
 * shown, from the application profile and from the protocol and application mode held in
 * preferences. BuildForms must run first: it stores the form data and preferences, creates the
 * factory and fills _builtPanels, and most other members read those fields. _availablePanels holds
 * the panel types allowed for the current protocol and profile, and one network view with its
 * controller is cached per protocol in _networkViews so a protocol switch can reuse it.
 * UpdateFormVisibility and ReInitializeForms recompute that list and hide or show panels and
 * plugin windows. Events from the dock panel, the application state, the network view and the
 * scheduler are relayed to focus handling and to UpdateMenuItems until CloseForms detaches them.
 */
using MultiOne.Forms.Network;
using MultiOne.Forms.Theme;
using MultiOne.Privileges;
using MultiOne.Scheduler;
using PluginInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Logging;
using PluginManager;
using Utility;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using Traceability;
using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms
{
    internal class FormController
    {
        private readonly MultiOneDockPanel _dockPanel;
        private readonly PluginManager.PluginManager _pluginManager;
        private readonly ILogging _errorLogger;
        private readonly PrivilegesController _privilegesController;
        private readonly ITraceabilityController _traceabilityController;
        private readonly Control _mainForm;
        private readonly ApplicationState _state;
        /// <summary>
        /// Controller for the currently selected protocol; RebuildSpecificPanels swaps it together
        /// with the Network panel.
        /// </summary>
        private NetworkController _networkController;
        private FormFactory _factory;
        /// <summary>
        /// The view built in BuildForms; its TabChangedEvent subscription is the one removed in
        /// UnsubscribeEvents.
        /// </summary>
        private NetworkView _networkView;
        /// <summary>
        /// Set only for the LightWeight and DiCal profiles and may stay null, so every use checks
        /// it first.
        /// </summary>
        private SchedulerForm _schedulerForm;
        private Preferences _preferences;
        private FormData _formData;
        /// <summary>
        /// Every panel created by BuildForms, keyed by type. Only the Network entry is replaced
        /// later, when the protocol changes.
        /// </summary>
        private readonly Dictionary<MultiOnePanels, DockContent> _builtPanels = new Dictionary<MultiOnePanels, DockContent>();
        /// <summary>
        /// Panel types allowed for the current protocol and profile, rebuilt by
        /// InitAvailablePanels. Network and the logging panels are not in it and are handled
        /// separately.
        /// </summary>
        private readonly List<MultiOnePanels> _availablePanels = new List<MultiOnePanels>();
        /// <summary>
        /// One network view and controller per protocol. Entries are only ever added, so a view
        /// built for a protocol is reused when that protocol is selected again.
        /// </summary>
        private readonly Dictionary<CommType, KeyValuePair<NetworkView, NetworkController>> _networkViews = new Dictionary<CommType, KeyValuePair<NetworkView, NetworkController>>();

        /// <summary>
        /// Only stores dependencies and subscribes to dock panel and state events; no panel exists
        /// until BuildForms is called.
        /// </summary>
        internal FormController(PrivilegesController privilegesController, ILogging errorLogger,
            ITraceabilityController traceabilityController, Control mainForm, PluginManager.PluginManager pluginManager,
            MultiOneDockPanel dockPanel, ApplicationState state)
        {
            _dockPanel = dockPanel;
            _dockPanel.ActiveDocumentChanged += DockPanelOnActiveDocumentChanged;
            _dockPanel.MouseClick += DockPanelOnClick;
            _privilegesController = privilegesController;
            _errorLogger = errorLogger;
            _traceabilityController = traceabilityController;
            _mainForm = mainForm;
            _pluginManager = pluginManager;
            _state = state;
            _state.StateChanged += StateOnStateChanged;
        }

        /// <summary>
        /// Raised with the original sender when the first network view changes tab or the scheduler
        /// changes state.
        /// </summary>
        internal event EventHandler UpdateMenuItems;
        internal NetworkController NetworkControl => _networkController;
        /// <summary>
        /// Set to true by CloseForms before any panel is closed.
        /// </summary>
        internal bool FormsClosing { get; set; }

        /// <summary>
        /// Maps each panel the user can choose to its caption text.
        /// </summary>
        internal Dictionary<MultiOnePanels, string> AvailablePanels
        {
            get
            {
                // Starts from the built panels whose type is currently available, so panels of
                // other protocols are left out.
                Dictionary<MultiOnePanels, string> panels = _builtPanels.Where(pair => _availablePanels.Contains(pair.Key))
                    .ToDictionary(pair => pair.Key, pair => pair.Value.Text);
                // Network and the logging panels are never in _availablePanels, so they are added
                // here. This relies on each logging panel returned by GetLoggingPanels having been
                // built; for example, DetailedLogging is returned only under DiCal, which is also
                // the only profile that builds it.
                panels.Add(MultiOnePanels.Network, _builtPanels[MultiOnePanels.Network].Text);
                foreach (MultiOnePanels panel in GetLoggingPanels())
                    panels.Add(panel, _builtPanels[panel].Text);
                return panels;
            }
        }

        #region Interface

        /// <summary>
        /// Enables the network view of the current protocol only while the active document is idle.
        /// It does nothing when no view is cached for that protocol or no document is active.
        /// </summary>
        internal void UpdateNetworkView()
        {
            if (_networkViews.ContainsKey(_preferences.SelectedProtocol))
            {
                KeyValuePair<NetworkView, NetworkController> selectedView = _networkViews[_preferences.SelectedProtocol];
                if (_dockPanel.ActiveDocument != null)
                {
                    // Assumes the active document is a ParentUserForm; any other type makes the
                    // cast throw.
                    ParentUserForm activeForm = (ParentUserForm)_dockPanel.ActiveDocument;
                    // The network view is usable only while the active form has no read or write
                    // in progress, that is while its status is Idle.
                    selectedView.Key.Enabled = (activeForm.Status == ReadWriteStatus.Idle);
                }
            }
        }

        /// <summary>
        /// Must be called once: a second call would throw from Dictionary.Add on keys that are
        /// already present.
        /// </summary>
        internal void BuildForms(FormData formData, ICloudDatabaseHandler cloudDbHandler)
        {
            _formData = formData;
            _preferences = formData.PreferencesManager.Preferences;
            _factory = new FormFactory(formData, cloudDbHandler, _traceabilityController, _mainForm);

            NetworkController controller;
            _networkView = _factory.GetNetworkView(out controller);
            _networkView.TabChangedEvent += InvokeUpdateMenuItemsEvent;
            _networkController = controller;
            // The first view is cached under the protocol selected at startup, so
            // RebuildSpecificPanels reuses it if that protocol comes back.
            _networkViews.Add(_preferences.SelectedProtocol, new KeyValuePair<NetworkView, NetworkController>(_networkView, controller));
            _builtPanels.Add(MultiOnePanels.Network, _networkView);
            _builtPanels.Add(MultiOnePanels.Features, _factory.GetFeaturesForm(_privilegesController, _errorLogger));
            _builtPanels.Add(MultiOnePanels.TestFeatures, _factory.GetTestFeaturesForm(_privilegesController, _errorLogger));
            _builtPanels.Add(MultiOnePanels.Commands, _factory.GetCommandsForm());
            _builtPanels.Add(MultiOnePanels.DeviceProperties, _factory.GetDevicePropertiesForm());
            _builtPanels.Add(MultiOnePanels.Traceability, _factory.GetTraceabilityForm());

            // LightWeight and DiCal both get logging, query, scheduler, energy meter, diagnostics
            // and installer panels. DiCal also gets the data container and detailed logging panels
            // below, and both get the sniffer.
            if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                ApplicationState.ApplicationType == ApplicationProfile.DiCal)
            {
                _builtPanels.Add(MultiOnePanels.Logging, _factory.GetLoggingForm());
                _builtPanels.Add(MultiOnePanels.Query, _factory.GetQueryForm());
                _schedulerForm = _factory.GetSchedulerForm();
                if (_schedulerForm != null)
                    _schedulerForm.OnScheduleStateChanged += InvokeUpdateMenuItemsEvent;
                // The scheduler form is also kept in a field so its event can be detached in
                // UnsubscribeEvents.
                _builtPanels.Add(MultiOnePanels.Scheduler, _schedulerForm);
                _builtPanels.Add(MultiOnePanels.EnergyMeter, _factory.GetEnergyMeterForm(_privilegesController));
                _builtPanels.Add(MultiOnePanels.Diagnostics, _factory.GetDiagnosticsForm(_privilegesController, _errorLogger));
                _builtPanels.Add(MultiOnePanels.Installer, _factory.GetInstallerForm(_privilegesController, _errorLogger));
            }

            if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
            {
                _builtPanels.Add(MultiOnePanels.Datacontainer, _factory.GetDataContainerForm(_pluginManager));
                _builtPanels.Add(MultiOnePanels.DetailedLogging, _factory.GetDetailedLoggingForm());
            }

            if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                _builtPanels.Add(MultiOnePanels.Sniffer, _factory.GetSniffingForm());

            // Needs _preferences, which is set above, to pick the panels for the selected
            // protocol.
            InitAvailablePanels();

            ((ParentUserForm)_builtPanels.First(p => p.Key == _availablePanels.First()).Value).InvokeFocusDelegate();
        }

        /// <summary>
        /// Shows a built panel and moves it to the given dock state unless that state is Unknown. A
        /// type not built for the current profile throws ArgumentException from GetDockContent.
        /// </summary>
        internal void Show(MultiOnePanels panelType, DockState dockState = DockState.Unknown)
        {
            DockContent dockContent = GetDockContent(panelType);
            dockContent.Show(_dockPanel);
            if (dockState != DockState.Unknown)
                dockContent.DockState = dockState;
        }

        internal void ShowPlugin(string pluginName)
        {
            IMultiOnePlugin selectedPlugin = _pluginManager.GetPlugin(pluginName);
            // Does nothing if no plugin has that name or the plugin has no control.
            if (selectedPlugin?.UserControl != null)
            {
                // Fill makes the plugin control take the whole client area of the form that wraps
                // it.
                selectedPlugin.UserControl.Dock = DockStyle.Fill;
                DockContent form = _factory.GetPluginForm(selectedPlugin.UserControl);
                form.Text = selectedPlugin.Name;
                form.Tag = Strings.Plugin;
                form.Show(_dockPanel);
            }
        }

        /// <summary>
        /// Finds the plugin window through its control's Parent, which ShowPlugin set to a
        /// DockContent. Hide keeps the window, unlike Close in CloseForms, and a control that was
        /// never shown has no parent and is skipped.
        /// </summary>
        internal void HidePlugin(string pluginName)
        {
            IMultiOnePlugin plugin = _pluginManager.GetPlugin(pluginName);
            if (plugin?.UserControl?.Parent != null)
            {
                DockContent form = (DockContent)plugin.UserControl.Parent;
                form.Hide();
            }
        }

        internal void EnableDisable(MultiOnePanels panelType, bool enable)
        {
            // The lookup runs first, so an unbuilt type throws ArgumentException before
            // ExecuteAction is called.
            DockContent content = GetDockContent(panelType);
            Threading.ExecuteAction(() => content.Enabled = enable, content);
        }

        internal void CloseForms()
        {
            // Handlers are detached first, so active-document changes raised while panels close no
            // longer reach this controller. This needs _networkView, which means BuildForms must
            // have run.
            UnsubscribeEvents();
            FormsClosing = true;
            foreach (DockContent dockContent in _builtPanels.Values)
            {
                dockContent.Close();
            }

            // Plugin windows are not in _builtPanels, so they are closed through their control's
            // parent. Plugins with no control or no parent are skipped by the null-conditional
            // operators.
            foreach (IMultiOnePlugin plugin in _pluginManager.Plugins)
            {
                ((DockContent)plugin.UserControl?.Parent)?.Close();
            }
        }

        /// <summary>
        /// Updates form visibility (shows/hides panels) based on the
        /// application mode sent from the UI options
        /// </summary>
        internal void UpdateFormVisibility()
        {
            // Recomputed first because the protocol may have changed since the last call.
            InitAvailablePanels();

            List<MultiOnePanels> formsInUse = GetAvailableForms();
            // Everything not in use and every plugin window is hidden before the wanted panels are
            // shown.
            HideOtherForms(formsInUse);
            HideAllPlugins();

            foreach (MultiOnePanels panel in formsInUse)
                Show(panel);

            ShowAllPlugins();

            // In SingleDriver mode the Network panel auto-hides on the left instead of staying
            // docked open.
            bool isBleDriver = _preferences.ApplicationMode == MainForm.ApplicationMode.SingleDriver;
            _builtPanels[MultiOnePanels.Network].DockState = isBleDriver ? DockState.DockLeftAutoHide : DockState.DockLeft;
            _builtPanels[MultiOnePanels.Network].DockPanel.UpdateDockWindowZOrder(DockStyle.Left, true);

            if (formsInUse.Contains(MultiOnePanels.Features))
                _builtPanels[MultiOnePanels.Features].Activate();
            if (formsInUse.Contains(MultiOnePanels.Logging))
                _builtPanels[MultiOnePanels.Logging].Activate();
            if (!isBleDriver && formsInUse.Contains(MultiOnePanels.DeviceProperties))
            {
                // Docks DeviceProperties under the Network pane, taking 0.249 of its height; for
                // an 800-pixel pane that is about 199 pixels.
                _builtPanels[MultiOnePanels.DeviceProperties].Show(_builtPanels[MultiOnePanels.Network].Pane, DockAlignment.Bottom, 0.249);
                _builtPanels[MultiOnePanels.DeviceProperties].Activate();
            }
            else if (isBleDriver && formsInUse.Contains(MultiOnePanels.DeviceProperties))
                _builtPanels[MultiOnePanels.DeviceProperties].DockState = DockState.DockLeftAutoHide;
        }

        internal void ShowAllPlugins()
        {
            // Only plugins reporting IsLoaded get a window.
            foreach (IMultiOnePlugin plugin in _pluginManager.Plugins)
                if (plugin.IsLoaded)
                    ShowPlugin(plugin.Name);
        }

        internal void HideAllPlugins()
        {
            // Covers every plugin, loaded or not; HidePlugin skips those never shown.
            foreach (IMultiOnePlugin plugin in _pluginManager.Plugins)
                HidePlugin(plugin.Name);
        }

        internal void SaveLogging()
        {
            // Throws ArgumentException if the Logging panel was not built, which happens only
            // outside the LightWeight and DiCal profiles.
            MultiOne.Forms.Logging loggingForm = (MultiOne.Forms.Logging) GetDockContent(MultiOnePanels.Logging);
            loggingForm.SaveToFile(false);
        }

        /// <summary>
        /// The data container panel is built only under DiCal; in other profiles GetDockContent
        /// throws.
        /// </summary>
        internal void OpenDataContainerFile()
        {
            ((DataContainerForm)GetDockContent(MultiOnePanels.Datacontainer)).LoadCustomMbFile();
        }

        internal void AddVirtualDevice()
        {
            // Does nothing before BuildForms has set a controller.
            _networkController?.AddVirtualDevice();
        }

        internal void AdduserGroup()
        {
            if (_networkController != null)
            {
                // Only a NetworkDaliController supports user groups; any other controller makes
                // the as-cast yield null, and nothing happens.
                NetworkDaliController daliCntrl = _networkController as NetworkDaliController;
                daliCntrl?.AddNewUserDefinedGroup();
            }
        }

        /// <summary>
        /// Invokes after both connect and open configuration.
        /// Calls any methods needed in order to re initialize the visible forms.
        /// </summary>
        internal void ReInitializeForms()
        {
            // Order matters: the old protocol's Network and logging panels are hidden, then the
            // Network entry is swapped for the current protocol, then visibility is recomputed,
            // which shows the new Network panel.
            Threading.ExecuteAction(HideNetworkAndLoggingPanels, _dockPanel);
            Threading.ExecuteAction(RebuildSpecificPanels, _dockPanel);
            Threading.ExecuteAction(UpdateFormVisibility, _dockPanel);
        }

        #endregion

        internal bool IsNetworkTabActive()
        {
            // The indexer throws KeyNotFoundException if no view is cached for the current
            // protocol yet, for example after a protocol change but before RebuildSpecificPanels
            // runs.
            NetworkView networkView = _networkViews[_preferences.SelectedProtocol].Key;
            return networkView.IsNetworkTabActive();
        }

        private void InvokeUpdateMenuItemsEvent(object sender, EventArgs e)
        {
            // Forwards the sender unchanged, so subscribers can tell the network view from the
            // scheduler.
            UpdateMenuItems?.Invoke(sender, e);
        }

        private void StateOnStateChanged(object sender, EventArgs eventArgs)
        {
            // Any application state change re-evaluates whether the network view is enabled.
            UpdateNetworkView();
        }

        /// <summary>
        /// Points the Network entry and _networkController at the view for the current protocol. It
        /// reuses the cached pair if there is one; otherwise it creates a pair and caches it.
        /// </summary>
        private void RebuildSpecificPanels()
        {
            if (_networkViews.ContainsKey(_preferences.SelectedProtocol))
            {
                _builtPanels[MultiOnePanels.Network] = _networkViews[_preferences.SelectedProtocol].Key;
                _networkController = _networkViews[_preferences.SelectedProtocol].Value;
            }
            else
            {
                NetworkController controller;
                NetworkView networkView = _factory.GetNetworkView(out controller);
                _networkController = controller;
                _builtPanels[MultiOnePanels.Network] = networkView;
                _networkViews.Add(_preferences.SelectedProtocol, new KeyValuePair<NetworkView, NetworkController>(networkView, controller));
            }

            _builtPanels[MultiOnePanels.Network].Activate();
        }

        private void HideNetworkAndLoggingPanels()
        {

            // ContainsKey guards keep this from throwing in profiles that never built the logging
            // panels.
            if (_builtPanels.ContainsKey(MultiOnePanels.Network))
            {
                GetDockContent(MultiOnePanels.Network).Hide();
            }

            if (_builtPanels.ContainsKey(MultiOnePanels.DetailedLogging))
            {
                GetDockContent(MultiOnePanels.DetailedLogging).Hide();
            }

            if (_builtPanels.ContainsKey(MultiOnePanels.Logging))
            {
                GetDockContent(MultiOnePanels.Logging).Hide();
            }
        }

        private void InitAvailablePanels()
        {
            // Clearing first stops panel types from piling up over repeated calls.
            _availablePanels.Clear();
            _availablePanels.AddRange(GetAvailablePanels());
        }

        /// <summary>
        /// Network always comes first. In All mode every available panel follows; otherwise only
        /// the panel for the mode follows. The logging panels are appended in both cases. Example:
        /// Dali, LightWeight and CommandsTab give Network, Commands, DeviceProperties and Logging.
        /// </summary>
        private List<MultiOnePanels> GetAvailableForms()
        {
            MainForm.ApplicationMode mode = _preferences.ApplicationMode;
            List<MultiOnePanels> panelsToShow = new List<MultiOnePanels> { MultiOnePanels.Network };
            //Hides all other panels if all mode is not selected
            if (mode == MainForm.ApplicationMode.All)
                panelsToShow.AddRange(_availablePanels);
            else
            {
                // Throws ArgumentOutOfRangeException for a protocol outside the switch in
                // ConvertApplicationModeToPanel.
                MultiOnePanels panel = ConvertApplicationModeToPanel(mode);
                // A mode whose panel is not available for this protocol and profile adds nothing
                // here, leaving Network and the logging panels.
                if (_availablePanels.Contains(panel))
                    panelsToShow.Add(panel);

                // Under Dali, DeviceProperties is shown next to the single mode panel; it is
                // always available for Dali, so this never shows an unavailable panel.
                if (_preferences.SelectedProtocol == CommType.Dali)
                    panelsToShow.Add(MultiOnePanels.DeviceProperties);
            }

            panelsToShow.AddRange(GetLoggingPanels());

            return panelsToShow;
        }

        private void HideOtherForms(List<MultiOnePanels> panelsNotToHide)
        {
            // Only built panels are hidden; plugin windows are handled by HideAllPlugins.
            foreach (KeyValuePair<MultiOnePanels, DockContent> pair in _builtPanels)
                if (!panelsNotToHide.Contains(pair.Key))
                    pair.Value.Hide();
        }

        /// <summary>
        /// Features and TestFeatures are added for every protocol, so Nfc and Zigbee get only these
        /// two. Example: Bluetooth under LightWeight gives Features, TestFeatures,
        /// DeviceProperties, EnergyMeter, Diagnostics and Installer.
        /// </summary>
        private IEnumerable<MultiOnePanels> GetAvailablePanels()
        {
            List<MultiOnePanels> availablePanels = new List<MultiOnePanels>();
            availablePanels.Add(MultiOnePanels.Features);
            availablePanels.Add(MultiOnePanels.TestFeatures);

            if (_preferences.SelectedProtocol == CommType.Dali)
            {
                availablePanels.Add(MultiOnePanels.Commands);
                availablePanels.Add(MultiOnePanels.DeviceProperties);
                if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                    ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                {
                    availablePanels.Add(MultiOnePanels.Traceability);
                    availablePanels.Add(MultiOnePanels.Scheduler);
                    availablePanels.Add(MultiOnePanels.Query);
                    availablePanels.Add(MultiOnePanels.EnergyMeter);
                    availablePanels.Add(MultiOnePanels.Diagnostics);
                    availablePanels.Add(MultiOnePanels.Installer);
                }
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    availablePanels.Add(MultiOnePanels.Datacontainer);
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal ||
                    ApplicationState.ApplicationType == ApplicationProfile.LightWeight)
                    availablePanels.Add(MultiOnePanels.Sniffer);
            }
            else if (_preferences.SelectedProtocol == CommType.DaliMesh)
            {
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    availablePanels.Add(MultiOnePanels.Datacontainer);
            }
            else if (_preferences.SelectedProtocol == CommType.ArtNet)
            {
                availablePanels.Add(MultiOnePanels.DeviceProperties);
                if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                    ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                {
                    availablePanels.Add(MultiOnePanels.Diagnostics);
                    availablePanels.Add(MultiOnePanels.Scheduler);
                }
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    availablePanels.Add(MultiOnePanels.Datacontainer);
            }
            else if (_preferences.SelectedProtocol == CommType.Bluetooth)
            {
                availablePanels.Add(MultiOnePanels.DeviceProperties);
                if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                    ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                {
                    availablePanels.Add(MultiOnePanels.EnergyMeter);
                    availablePanels.Add(MultiOnePanels.Diagnostics);
                    availablePanels.Add(MultiOnePanels.Installer);
                }
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    availablePanels.Add(MultiOnePanels.Datacontainer);
            }

            return availablePanels;
        }

        /// <summary>
        /// Returns the logging panels shown in every mode, kept apart from _availablePanels. The
        /// list is empty for Nfc and Zigbee, and for any protocol under a profile other than
        /// LightWeight or DiCal.
        /// </summary>
        private IEnumerable<MultiOnePanels> GetLoggingPanels()
        {
            List<MultiOnePanels> loggingTabs = new List<MultiOnePanels>();
            if (_preferences.SelectedProtocol == CommType.Dali)
            {
                if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                    ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    loggingTabs.Add(MultiOnePanels.Logging);

                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    loggingTabs.Add(MultiOnePanels.DetailedLogging);
            }
            else if (_preferences.SelectedProtocol == CommType.DaliMesh)
            {
                if (ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    loggingTabs.Add(MultiOnePanels.Logging);
            }
            else if (_preferences.SelectedProtocol == CommType.Bluetooth ||
                     _preferences.SelectedProtocol == CommType.ArtNet)
            {
                if (ApplicationState.ApplicationType == ApplicationProfile.LightWeight ||
                    ApplicationState.ApplicationType == ApplicationProfile.DiCal)
                    loggingTabs.Add(MultiOnePanels.Logging);
            }

            return loggingTabs;
        }

        /// <summary>
        /// Central lookup for built panels; an unbuilt type throws ArgumentException with the
        /// PanelNotFound message instead of KeyNotFoundException.
        /// </summary>
        private DockContent GetDockContent(MultiOnePanels panelType)
        {
            if (!_builtPanels.ContainsKey(panelType))
                throw new ArgumentException(Exceptions.PanelNotFound);
            return _builtPanels[panelType];
        }

        /// <summary>
        /// Chooses the mode-to-panel mapping for the current protocol; the mode argument is passed
        /// through unchanged.
        /// </summary>
        private MultiOnePanels ConvertApplicationModeToPanel(MainForm.ApplicationMode mode)
        {
            switch (_preferences.SelectedProtocol)
            {
                case CommType.Dali:
                    return ConvertApplicationModeToDaliPanel(mode);
                case CommType.ArtNet:
                    return ConvertApplicationModeToArtNetPanel(mode);
                case CommType.DaliMesh:
                case CommType.Bluetooth:
                case CommType.Nfc:
                case CommType.Zigbee:
                    return ConvertApplicationModeToDefaultPanel(mode);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Dali is the only mapping with Commands, Query and Sniffer; unmatched modes fall back to
        /// Features.
        /// </summary>
        private MultiOnePanels ConvertApplicationModeToDaliPanel(MainForm.ApplicationMode mode)
        {
            switch (mode)
            {
                case MainForm.ApplicationMode.CommandsTab:
                    return MultiOnePanels.Commands;

                case MainForm.ApplicationMode.QueryTab:
                    return MultiOnePanels.Query;

                case MainForm.ApplicationMode.Diagnostics:
                    return MultiOnePanels.Diagnostics;

                case MainForm.ApplicationMode.SchedulerTab:
                    return MultiOnePanels.Scheduler;

                case MainForm.ApplicationMode.SnifferTab:
                    return MultiOnePanels.Sniffer;

                case MainForm.ApplicationMode.DataContainerTab:
                    return MultiOnePanels.Datacontainer;

                case MainForm.ApplicationMode.Installer:
                    return MultiOnePanels.Installer;

                case MainForm.ApplicationMode.TestFeature:
                    return MultiOnePanels.TestFeatures;

                case MainForm.ApplicationMode.FeaturesTab:
                    return MultiOnePanels.Features;
                default:
                    return MultiOnePanels.Features;
            }
        }

        /// <summary>
        /// Mirrors every subscription made in the constructor and in BuildForms, so it needs
        /// _networkView to be set.
        /// </summary>
        private void UnsubscribeEvents()
        {
            _dockPanel.ActiveDocumentChanged -= DockPanelOnActiveDocumentChanged;
            _dockPanel.MouseClick -= DockPanelOnClick;
            _state.StateChanged -= StateOnStateChanged;
            _networkView.TabChangedEvent -= InvokeUpdateMenuItemsEvent;
            if (_schedulerForm != null)
                _schedulerForm.OnScheduleStateChanged -= InvokeUpdateMenuItemsEvent;
        }
        
        /// <summary>
        /// Shared by DaliMesh, Bluetooth, Nfc and Zigbee. It has no Commands, Query, Scheduler or
        /// Sniffer case, so those modes fall back to Features.
        /// </summary>
        private MultiOnePanels ConvertApplicationModeToDefaultPanel(MainForm.ApplicationMode mode)
        {
            switch (mode)
            {
                case MainForm.ApplicationMode.DataContainerTab:
                    return MultiOnePanels.Datacontainer;

                case MainForm.ApplicationMode.Diagnostics:
                    return MultiOnePanels.Diagnostics;

                case MainForm.ApplicationMode.Installer:
                    return MultiOnePanels.Installer;

                case MainForm.ApplicationMode.TestFeature:
                    return MultiOnePanels.TestFeatures;

                case MainForm.ApplicationMode.FeaturesTab:
                    return MultiOnePanels.Features;

                default:
                    return MultiOnePanels.Features;
            }
        }

        /// <summary>
        /// ArtNet adds Scheduler to the default mapping. FeaturesTab and every unmatched mode fall
        /// through to Features.
        /// </summary>
        private MultiOnePanels ConvertApplicationModeToArtNetPanel(MainForm.ApplicationMode mode)
        {
            switch (mode)
            {
                case MainForm.ApplicationMode.DataContainerTab:
                    return MultiOnePanels.Datacontainer;

                case MainForm.ApplicationMode.Diagnostics:
                    return MultiOnePanels.Diagnostics;

                case MainForm.ApplicationMode.SchedulerTab:
                    return MultiOnePanels.Scheduler;

                case MainForm.ApplicationMode.Installer:
                    return MultiOnePanels.Installer;

                case MainForm.ApplicationMode.TestFeature:
                    return MultiOnePanels.TestFeatures;

                default:
                    return MultiOnePanels.Features;
            }
        }

        /// <summary>
        /// Passes the new active document to the focus delegate from the form data. It is skipped
        /// when no delegate is set or no document is active, and it assumes the document is a
        /// ParentUserForm.
        /// </summary>
        private void DockPanelOnActiveDocumentChanged(object sender, EventArgs eventArgs)
        {
            if(_formData.FocusDelegate != null && _dockPanel.ActiveDocument != null)
                _formData.FocusDelegate?.Invoke((ParentUserForm)_dockPanel.ActiveDocument);
        }

        /// <summary>
        /// A click on the dock panel invokes focus again on the active document; the
        /// null-conditional operator covers the case where no document is active.
        /// </summary>
        private void DockPanelOnClick(object sender, EventArgs eventArgs)
        {
            ((ParentUserForm)_dockPanel.ActiveDocument)?.InvokeFocusDelegate();
        }
    }
}
