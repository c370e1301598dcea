using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureEmergency
{
    /// <summary>
    /// Plug-in of the emergency feature: creates its view model, its scripts and its data handler.
    /// </summary>
    public class FeatureEmergency : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Emergency.FeatureId;

        /// <summary>
        /// No file gives the script ids; each script is asked for by its class name. Any other id
        /// returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case nameof(DeviceMemoryReader):
                    return new DeviceMemoryReader(commManager);
                case nameof(EmergencyCommands):
                    return new EmergencyCommands(commManager);
                case nameof(MemoryBankWriter):
                    return new MemoryBankWriter(commManager);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Emergency.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new EmergencyViewModel(FeatureSet.Emergency.FeatureId, FeatureSet.Emergency.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer; no device property is applied to the view model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new EmergencyDataHandler(viewModel as EmergencyViewModel);
        }
    }
}
