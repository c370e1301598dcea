using System.Windows.Forms;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using Logging;
using MultiOne.Forms.Network;
using MultiOne.Privileges;
using MultiOne.Scheduler;
using Traceability;
using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms
{
    /// <summary>
    /// Creates the dockable panels that FormController shows, each wired to the shared form data,
    /// cloud database, traceability controller and main window.
    /// </summary>
    internal class FormFactory
    {
        private readonly FormData _formData;
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        private readonly ITraceabilityController _traceabilityController;
        private readonly Control _mainForm;

        internal FormFactory(FormData formData, ICloudDatabaseHandler cloudDbHandler,
            ITraceabilityController traceabilityController, Control mainForm)
        {
            _formData = formData;
            _cloudDbHandler = cloudDbHandler;
            _traceabilityController = traceabilityController;
            _mainForm = mainForm;
        }

        /// <summary>
        /// Builds the network view of the selected protocol with its controller; DALI and Zigbee
        /// also get a groups tab. A protocol without its own view gets the null view.
        /// </summary>
        internal NetworkView GetNetworkView(out NetworkController controller)
        {
            Preferences preferences = _formData.PreferencesManager.Preferences;
            CommType protocol = preferences.SelectedProtocol;
            NetworkLayout.NetworkLayout layout = _formData.CommManager.GetNetworkLayout(protocol);
            CommLayer.ICommunicationManager commManager = _formData.CommManager;
            DeviceLayerInterface.IDeviceLayer devLayer = _formData.DeviceLayer;
            NetworkViewModel model;
            INetworkViewFactory viewFactory;
            GroupsUserControl groupsControl = null;

            switch (protocol)
            {
                case CommType.Dali:
                {
                    model = new NetworkViewModel(layout, protocol);
                    controller = new NetworkDaliController(model, commManager, devLayer, preferences, _mainForm);
                    viewFactory = new NetworkDaliViewFactory(controller, model);
                    GroupsViewModel groupsModel = new GroupsViewModel(model);
                    GroupsController groupsController = new GroupsDaliController(groupsModel, commManager, _mainForm);
                    groupsControl = new GroupsUserControl(groupsModel, new GroupsDaliViewFactory(groupsController, groupsModel), controller, groupsController);
                    break;
                }
                case CommType.Zigbee:
                {
                    NetworkZigbeeViewModel zigbeeModel = new NetworkZigbeeViewModel(layout, protocol);
                    model = zigbeeModel;
                    controller = new NetworkZigbeeController(model, commManager, devLayer, preferences, _mainForm);
                    viewFactory = new NetworkZigbeeViewFactory(controller, zigbeeModel, preferences);
                    GroupsViewModel groupsModel = new GroupsZigbeeViewModel(zigbeeModel);
                    GroupsController groupsController = new ZigbeeGroupsController(groupsModel, commManager, _mainForm);
                    groupsControl = new GroupsUserControl(groupsModel, new GroupsZigbeeViewFactory(groupsController, groupsModel), controller, groupsController);
                    break;
                }
                case CommType.Nfc:
                    model = new NetworkViewModel(layout, protocol);
                    controller = new NetworkNfcController(model, commManager, devLayer, preferences, _mainForm);
                    viewFactory = new NetworkNfcViewFactory(controller, model);
                    break;
                case CommType.ArtNet:
                    model = new NetworkViewModel(layout, protocol);
                    controller = new NetworkArtNetController(model, commManager, devLayer, preferences, _mainForm);
                    viewFactory = new NetworkArtNetViewFactory(controller, model);
                    break;
                default:
                    model = new NetworkViewModel(layout, protocol);
                    controller = new NetworkNullController(model, commManager, devLayer, preferences, _mainForm);
                    viewFactory = new NetworkNullViewFactory(controller, model);
                    break;
            }

            return new NetworkView(new NetworkUserControl(model, viewFactory, controller), groupsControl);
        }

        internal DockContent GetFeaturesForm(PrivilegesController privilegesController, ILogging errorLogger)
        {
            var daliSettingsController = new FeaturesForm.FeaturesFormDaliSettingsController(_formData.DeviceLayer, _formData.CommManager, _mainForm);
            return new FeaturesForm.ConfigFeaturesForm(_formData, _cloudDbHandler, privilegesController, errorLogger, _traceabilityController, daliSettingsController);
        }

        internal DockContent GetTestFeaturesForm(PrivilegesController privilegesController, ILogging errorLogger)
        {
            return new FeaturesForm.TestFeaturesForm(_formData, _cloudDbHandler, privilegesController, _traceabilityController);
        }

        internal DockContent GetCommandsForm()
        {
            return new CommandsForm(_formData);
        }

        internal DockContent GetDevicePropertiesForm()
        {
            return new DevicePropertiesForm(_formData);
        }

        internal DockContent GetTraceabilityForm()
        {
            return new TraceabilityForm(_formData, _traceabilityController);
        }

        internal DockContent GetLoggingForm()
        {
            return new Logging(_formData);
        }

        internal DockContent GetQueryForm()
        {
            return new QueryForm(_formData);
        }

        internal SchedulerForm GetSchedulerForm()
        {
            return new SchedulerForm(_formData, _traceabilityController);
        }

        internal DockContent GetEnergyMeterForm(PrivilegesController privilegesController)
        {
            return new FeaturesForm.EnergyMeterForm(_formData, privilegesController, _traceabilityController);
        }

        internal DockContent GetDiagnosticsForm(PrivilegesController privilegesController, ILogging errorLogger)
        {
            return new FeaturesForm.DiagnosticsForm(_formData, _cloudDbHandler, privilegesController, _traceabilityController);
        }

        internal DockContent GetInstallerForm(PrivilegesController privilegesController, ILogging errorLogger)
        {
            return new FeaturesForm.InstallerForm(_formData, _cloudDbHandler, privilegesController, _traceabilityController);
        }

        internal DockContent GetDataContainerForm(PluginManager.PluginManager pluginManager)
        {
            return new DataContainerForm(_formData, _traceabilityController, pluginManager);
        }

        internal DockContent GetDetailedLoggingForm()
        {
            return new DetailedLoggingForm(_formData);
        }

        internal DockContent GetSniffingForm()
        {
            return new SniffingForm(_formData);
        }

        internal DockContent GetPluginForm(UserControl userControl)
        {
            return new PluginForm(_formData, userControl);
        }
    }
}
