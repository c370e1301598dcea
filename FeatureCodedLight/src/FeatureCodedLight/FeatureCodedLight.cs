using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLight
{
    /// <summary>
    /// Entry point the device management layer uses to obtain the script, view model and data
    /// handler for this feature.
    /// </summary>
    public class FeatureCodedLight : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedLight.FeatureId;

        /// <summary>
        /// Returns relevant script class for communication with a device
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The two script ids select online and offline readers; any other id returns null.
            if (scriptId == "CODED_LightScript") return new PrimaryMemoryReader(commManager);
            if (scriptId == "CODED_LightScriptOffline") return new SecondaryMemoryReader(commManager);

            return null;
        }

        /// <summary>
        /// Returns viewmodel base for this feature.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the fixed feature id and short
            // name are always used.
            return new CodedLightViewModel(FeatureSet.CodedLight.FeatureId, FeatureSet.CodedLight.ShortName, featureVersion);
        }

        /// <summary>
        /// This method is called by the device management layer if the feature IDs reported by the device match the feature defined
        /// by the FeatureId property in this feature plugin
        /// </summary>
        /// <param name="properties">Properties of the device</param>
        /// <param name="viewModel">ViewModel for the feature</param>
        /// <param name="readNode">Network node to select for each read transaction</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        /// <summary>
        /// Returns the feature data handling class for discovery and tools
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The featureSet and privilegesData arguments are not used by this handler.
            return new CodedLightDataHandler(viewModel);
        }
    }
}
