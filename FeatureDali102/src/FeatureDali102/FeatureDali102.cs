using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali102
{
    /// <summary>
    /// Plug-in of the DALI 102 feature: creates its view model, script and data handler.
    /// </summary>
    public class FeatureDali102 : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali102.FeatureId;

        /// <summary>
        /// The feature has one script, the memory bank reader and writer, asked for by the
        /// feature id; any other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.Dali102.FeatureId)
            {
                return new Dali102BankSync(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Dali102.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali102ViewModel(FeatureSet.Dali102.FeatureId, FeatureSet.Dali102.ShortName, featureVersion);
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
            return new Dali102DataHandler(viewModel);
        }
    }
}
