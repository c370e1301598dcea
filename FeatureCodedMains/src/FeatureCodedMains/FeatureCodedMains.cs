using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedMains
{
    /// <summary>
    /// Plug-in of the coded mains feature: creates its view model, script and data handler.
    /// </summary>
    public class FeatureCodedMains : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedMains.FeatureId;

        /// <summary>
        /// The feature has one script, the single memory bank reader and writer the data handler
        /// works with, asked for by the feature id; any other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.CodedMains.FeatureId)
            {
                return new CodedMainsFeature2(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.CodedMains.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedMainsViewModel(FeatureSet.CodedMains.FeatureId, FeatureSet.CodedMains.ShortName, featureVersion);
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
            return new CodedMainsDataHandler(viewModel);
        }
    }
}
