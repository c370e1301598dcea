using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali102MC
{
    /// <summary>
    /// DALI 102 multi-channel feature plugin.
    /// </summary>
    public class FeatureDali102MC : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali102MC.FeatureId;

        /// <summary>
        /// No file gives the channel banks of a multi-channel DALI 102 device, so every script ID
        /// returns null; the values go to and from project files only.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Dali102MC.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali102MCViewModel(FeatureSet.Dali102MC.FeatureId, FeatureSet.Dali102MC.ShortName, featureVersion);
        }

        /// <summary>
        /// The view model takes its limits and defaults from its own constructor; no device
        /// property is applied to it here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new Dali102MCDataHandler(viewModel);
        }
    }
}
