using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali209
{
    /// <summary>
    /// DALI 209 feature plugin.
    /// </summary>
    public class FeatureDali209 : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali209.FeatureId;

        /// <summary>
        /// No file holds a DALI 209 script, so every script ID returns null; the values go to and
        /// from project files only.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Dali209.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali209ViewModel(FeatureSet.Dali209.FeatureId, FeatureSet.Dali209.ShortName, featureVersion);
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
            return new Dali209DataHandler(viewModel);
        }
    }
}
