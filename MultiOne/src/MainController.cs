/*
 * Routes main-window commands to modal dialogs, help documents and operations on the active docked
 * document, using services injected into readonly fields. Each dialog is shown owned by the main
 * form and disposed once it closes; some commands first read the current preferences to choose a
 * protocol or mode. Read, Write, WriteNetwork, Reset and SetAccessLevel forward to the active
 * document through IParentUserForm. Before doing so they attach a one-shot handler to the static
 * ParentUserForm status event, which re-enables the Network panel when the first status arrives.
 * Requests to close or restart, and changes of active document, are only announced through events
 * for listeners to act on.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;

using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DatabaseHandler.EcoFactoryLink;
using NetworkLayout;
using MultiOne.Forms.Export;
using MultiOne.Forms.SoftwareUpdateForm;
using MultiOne.Forms.UserPreferences;
using MultiOne.Forms.VirtualDevice;
using MultiOne.Privileges;
using PluginManager;
using MultiOne.Forms;
using Cpp;
using ComponentCloud;
using Logging;

namespace MultiOne
{
    internal class MainController
    {
        private readonly PreferencesManager _preferences;
        private readonly FormController _formControl;
        private readonly ICommunicationManager _commManager;
        private readonly ApplicationState _state;
        private readonly Control _mainForm;
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        private readonly PrivilegesController _privilegesController;
        private readonly PluginManager.PluginManager _pluginManager;
        private readonly Cpp.Cpp _cpp;
        private readonly IComponentCloud _componentCloud;
        private readonly ILogging _logger;

        /// <summary>
        /// Backing field for ActiveDocument; set only through the property, so focusing the
        /// document and raising the change event stay in step with it.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.IDockContent _activeDocument;

        /// <summary>
        /// Raised by Close and by ShowActivationFrom when activation is missing after the dialog.
        /// </summary>
        internal event EventHandler CloseCalledEvent;
        internal event EventHandler ActiveDocumentChanged;
        /// <summary>
        /// Raised only from ShowActivationFrom, when the product is activated but was deactivated
        /// by the user.
        /// </summary>
        internal event EventHandler RestartRequired;

        internal MainController(PrivilegesController privilegesController,
                                FormController formControl,
                                PreferencesManager pref,
                                ICommunicationManager commManager,
                                ICloudDatabaseHandler cloudDbHandler,
                                ApplicationState state,
                                Control mainForm,
                                PluginManager.PluginManager pluginManager,
                                Cpp.Cpp cpp,
                                IComponentCloud componentCloud,
                                ILogging logger)
        {
            _privilegesController = privilegesController;
            _formControl = formControl;
            _preferences = pref;
            _state = state;
            _commManager = commManager;
            _mainForm = mainForm;
            _cloudDbHandler = cloudDbHandler;
            _pluginManager = pluginManager;
            _cpp = cpp;
            _componentCloud = componentCloud;
            _logger = logger;
        }

        internal WeifenLuo.WinFormsUI.Docking.IDockContent ActiveDocument
        {
            get
            {
                return _activeDocument;
            }
            set
            {
                // Assigning the same document again does nothing. No change is accepted while the
                // form controller reports forms closing, so a document activated during shutdown
                // is neither stored, focused nor announced.
                if (_activeDocument != value)
                {
                    if (_formControl.FormsClosing == false)
                    {
                        // The value must be a ParentUserForm. It is stored before focus is
                        // requested and the event raised, so handlers that read ActiveDocument
                        // already see the new document.
                        _activeDocument = value;
                        ((ParentUserForm)_activeDocument).InvokeFocusDelegate();
                        InvokeActiveDocumentChanged();
                    }
                }
            }
        }

        internal void ShowModeSelector()
        {
            DialogResult result;

            using (var modeSelector = new ModeSelector(_preferences, Utility.AssemblyInfo.GetApplicationTitle(), false))
            {
                result = modeSelector.ShowDialog(_mainForm);
            }

            // Only an OK result refreshes form visibility and may start a scan under the new mode;
            // cancelling leaves the layout as it was.
            if (result.Equals(DialogResult.OK))
            {
                _formControl.UpdateFormVisibility();
                InitAutomaticScan();
            }
        }

        internal void ShowPreferencesWindow()
        {
            using (var preferences = new PreferencesForm(_preferences, _cpp, _componentCloud, _logger, _privilegesController))
            {
                preferences.ShowDialog(_mainForm);
            }
        }

        internal void ShowConnectionSettingsWindow()
        {
            // The same view model instance goes to both the form and its controller, so the state
            // they work on is shared.
            var viewModel = new SettingsViewModel();

            using (var settings = new SettingsForm(viewModel, new SettingsController(_preferences, _commManager, viewModel, _state)))
            {
                settings.ShowDialog(_mainForm);
            }
        }

        internal void ShowAbout()
        {
            string title = string.Format(Strings.About_Title, Utility.AssemblyInfo.GetApplicationTitle());

            // Hardware details come from the handler for the protocol currently selected in
            // preferences, not from every handler.
            var commHandler = _commManager.GetCommunicationHandler(_preferences.Preferences.SelectedProtocol);

            string applicationVersion = Utility.AssemblyInfo.GetApplicationVersionFull();
            string hardwareName = commHandler.GetApplication();
            string hardwareUniqueId = commHandler.GetApplicationUniqueId();
            byte? hardwareVersion = commHandler.GetHardwareVersion();
            // A null firmware version is replaced with an error text, but that line is printed
            // only when a hardware name was returned.
            string firmwareVersion = commHandler.GetVersion() ?? Strings.ErrorGettingVersionNumber;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format(Strings.About_Version, applicationVersion));
            // The whole hardware block is skipped when the handler returns no name. Within it,
            // unique id and hardware version are each added only when present.
            if (!string.IsNullOrEmpty(hardwareName))
            {
                builder.AppendLine(string.Format(Strings.About_HardwareName, hardwareName));
                if (!string.IsNullOrEmpty(hardwareUniqueId))
                {
                    builder.AppendLine(string.Format(Strings.About_HardwareUniqueId, hardwareUniqueId));
                }

                if (hardwareVersion.HasValue)
                {
                    builder.AppendLine(string.Format(Strings.About_HardwareVersion, hardwareVersion));
                }

                builder.AppendLine(string.Format(Strings.About_FirmwareVersion, firmwareVersion));
            }

            // Only loaded plugins are listed, one line each as name and version, e.g. "Name v1.2".
            // With none loaded, the heading and blank lines are left out as well.
            List<PluginInterface.IMultiOnePlugin> plugins = _pluginManager.Plugins.Where(plugin => plugin.IsLoaded).ToList();
            if (plugins.Any())
            {
                builder.AppendLine();
                builder.AppendLine();
                builder.AppendLine(Strings.About_LoadedPlugins);
                builder.AppendLine();
                foreach (var plugin in plugins)
                {
                    builder.AppendLine($"{plugin.Name} v{plugin.Version}");
                }
            }

            builder.AppendLine();
            builder.AppendLine();
            builder.AppendLine(Strings.About_SystemInformation);
            builder.AppendLine();
            builder.AppendLine(string.Format(Strings.About_OS, Utility.SystemInfo.OperatingSystemName));
            builder.AppendLine(string.Format(Strings.About_ComputerName, Utility.SystemInfo.ComputerName));
            builder.AppendLine(string.Format(Strings.About_ApplicationPath, Utility.AssemblyInfo.GetAssemblyLocation()));
            builder.AppendLine(string.Format(Strings.About_RunningAsAdministrator, Utility.SystemInfo.RunningAsAdministrator ? Strings.Yes : Strings.No));
            builder.AppendLine(Utility.SystemInfo.CultureInfoSummary);

            // Every ampersand in the built text is doubled before it is passed to the message box.
            LordeMex.ZentevikMessageBox.Show(_mainForm, builder.Replace("&", "&&").ToString(), title);
        }

        internal void ShowGettingStarted()
        {
            // Help files are resolved against the folder of the executing assembly, not the
            // current working directory; ShowDocument handles a missing file.
            string path = System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Properties.Resources.gettingStartedFile);
            ShowDocument(path);
        }

        internal void ShowUserManual()
        {
            // Same folder lookup as ShowGettingStarted, with the manual file name from resources.
            string path = System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Properties.Resources.manualFile);
            ShowDocument(path);
        }

        internal void ShowEULA()
        {
            string path = System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Properties.Resources.EULA);
            ShowDocument(path);
        }

        internal void ShowEngineeringManual()
        {
            string path = System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Properties.Resources.engneerManual);
            ShowDocument(path);
        }

        internal void ShowThirdPartyComponent()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("LibUsbDotNet (LGPLv2)");

            LordeMex.ZentevikMessageBox.Show(_mainForm, sb.ToString(), Strings.ThirdPartyComponents);
        }

        internal void ShowActivationFrom()
        {
            using (ActivationForm activationWindow = new ActivationForm(_privilegesController, false, _preferences.Preferences, _logger))
            {
                activationWindow.ShowDialog(_mainForm);
            }

            // Three outcomes after the dialog: not activated closes the application through
            // CloseCalledEvent; activated but deactivated by the user asks for a restart; any
            // other state changes nothing.
            if (_privilegesController.Privileges.IsActivated == false)
            {
                Close();
            }
            else if ((_privilegesController.Privileges.IsActivated == true) &&
                     (_privilegesController.Privileges.IsDeactivatedByUser == true))
            {
                InvokeRestartRequired();
            }
        }

        internal void ShowSupportedDrivers()
        {
            using (var supportedDrivers = new SupportedDriversForm())
            {
                supportedDrivers.ShowDialog(_mainForm);
            }
        }

        internal void ShowSoftwareUpdateForm()
        {
            try
            {
                // A DatabaseException thrown while the update form is built or shown becomes a
                // message box instead of propagating to the caller.
                using (var updateForm = new SoftwareUpdateForm(DevLayer.DeviceLayer.GetInstance, _commManager, _preferences))
                {
                    updateForm.ShowDialog(_mainForm);
                }
            }
            catch (DatabaseException)
            {
                LordeMex.ZentevikMessageBox.Show(_mainForm, Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        internal void ShowDiagnosticsExportForm()
        {
            // Same form as ShowExportFeaturesForm; only the Export value chooses diagnostics
            // instead of features.
            using (var export = new ExportForm(DevLayer.DeviceLayer.GetInstance, _commManager, _cloudDbHandler, ApplicationState.ApplicationType,
                                _preferences, ExportForm.Export.Diagnostics))
            {
                export.ShowDialog(_mainForm);
            }
        }

        internal void ShowExportFeaturesForm()
        {
            using (var export = new ExportForm(DevLayer.DeviceLayer.GetInstance, _commManager, _cloudDbHandler, ApplicationState.ApplicationType,
                                _preferences, ExportForm.Export.Features))
            {
                export.ShowDialog(_mainForm);
            }
        }

        internal void Close()
        {
            // Only raises the event; the listeners perform the actual closing.
            CloseCalledEvent?.Invoke(this, new EventArgs());
        }

        internal void InvokeActiveDocumentChanged()
        {
            ActiveDocumentChanged?.Invoke(this, new EventArgs());
        }

        internal void InitAutomaticScan()
        {
            // Runs in single-driver mode regardless of the AutomaticScan setting; in other modes
            // it runs only when that setting is on.
            if (_preferences.Preferences.ApplicationMode == MainForm.ApplicationMode.SingleDriver
                                || _preferences.Preferences.AutomaticScan)
            {
                CommType selectedProtocol = _preferences.Preferences.SelectedProtocol;
                var node = _commManager.GetNetworkLayout(selectedProtocol).Root;

                // Discovery starts from the layout root only for DALI and NFC; with ZigBee or
                // ArtNet selected, nothing happens.
                if (selectedProtocol == CommType.Dali || selectedProtocol == CommType.Nfc)
                {
                    UserActions.UserActionsController.Discover(selectedProtocol, node, _preferences.Preferences,_mainForm);
                }
            }
        }

        internal void Read()
        {
            // Nothing runs when the active document reports it cannot read, and the status handler
            // is attached only when the operation will actually start.
            if (((IParentUserForm)ActiveDocument).CanRead())
            {
                // Attached before the call so that a status raised during Read is still caught;
                // the handler detaches itself after the first status.
                ParentUserForm.CommunicationStatusEvent += CommunicationStatusEvent;
                ((IParentUserForm)ActiveDocument).Read();
            }
        }

        internal void AutoRead(int time)
        {
        }

        internal void Write()
        {
            // Same pattern as Read: check the capability, attach the one-shot handler, then start
            // the write.
            if (((IParentUserForm)ActiveDocument).CanWrite())
            {
                ParentUserForm.CommunicationStatusEvent += CommunicationStatusEvent;
                ((IParentUserForm)ActiveDocument).Write();
            }
        }

        internal void WriteNetwork()
        {
            // Same pattern as Read, for writing to the network.
            if (((IParentUserForm)ActiveDocument).CanWriteNetwork())
            {
                ParentUserForm.CommunicationStatusEvent += CommunicationStatusEvent;
                ((IParentUserForm)ActiveDocument).WriteNetwork();
            }
        }

        internal void Reset()
        {
            // Same pattern as Read, for a reset of the active document.
            if (((IParentUserForm)ActiveDocument).CanReset())
            {
                ParentUserForm.CommunicationStatusEvent += CommunicationStatusEvent;
                ((IParentUserForm)ActiveDocument).Reset();
            }
        }

        internal void SetAccessLevel(int accessLevelId)
        {
            // Unlike the other operations there is no capability check; the handler is attached
            // and the call made every time.
            ParentUserForm.CommunicationStatusEvent += CommunicationStatusEvent;
            ((IParentUserForm)ActiveDocument).SetAccessLevel(accessLevelId);
        }

        internal void CreateVirtualDevice()
        {
            try
            {
                // As in ShowSoftwareUpdateForm, a DatabaseException is turned into a message box.
                using (var virtualDeviceCreationForm = new VirtualDeviceCreationForm())
                {
                    virtualDeviceCreationForm.ShowDialog(_mainForm);
                }
            }
            catch (DatabaseException)
            {
                LordeMex.ZentevikMessageBox.Show(_mainForm, Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        internal void ResetDevice()
        {
            // Uses the node selected in the layout of the currently selected protocol, read at
            // call time.
            CommType selectedProtocol = _preferences.Preferences.SelectedProtocol;
            NetworkNode selectedNode = _commManager.GetNetworkLayout(selectedProtocol).SelectedNode;

            UserActions.UserActionsController.ResetDevice(selectedNode);
        }

        private void ShowDocument(string path)
        {
            try
            {
                // A FileNotFoundException means the document is absent. A Win32Exception is
                // reported as there being no program able to open it, e.g. no PDF reader
                // installed.
                Utility.Process.StartProcess(path);
            }
            catch (FileNotFoundException)
            {
                LordeMex.ZentevikMessageBox.Show(_mainForm, Strings.DocumentNotFound, Strings.DocumentMissing);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                LordeMex.ZentevikMessageBox.Show(_mainForm, Strings.UnableToOpenDocumentNoPDFReader, Strings.UnableToOpenDocument);
            }
        }

        private void InvokeRestartRequired()
        {
            RestartRequired?.Invoke(this, new EventArgs());
        }

        private void CommunicationStatusEvent(object sender, CommunicationStatusEventArgs e)
        {
            // Detaches first so one subscription yields one run, then re-enables the Network
            // panel.
            ParentUserForm.CommunicationStatusEvent -= CommunicationStatusEvent;

            _formControl.EnableDisable(MultiOnePanels.Network, true);
        }
    }
}
