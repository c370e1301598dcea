/*
 * Connects the dual-channel dynadimmer feature to the generic plugin interface. It reports the
 * feature id, creates the view model and fills it through ViewModelInitializer, and builds the
 * data handler and the write script.
 */
#region Using Directives

using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

#endregion

namespace FeatureDynadimmerDualChannel
{
    public class FeatureDynadimmerDualChannel : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.DynadimmerDualChannel.FeatureId;  }
        }

        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // The cast uses as, so a view model of any other type reaches the handler as null
            // instead of throwing.
            return new DynadimmerDualChannelDataHandler(viewModel as DynadimmerDualChannelViewModel);
        }

        public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the write script id gets a script; any other id, null included, yields null.
            if (scriptId == DynadimmerDualChannelConfig.SCRIPT_WRITE)
            {
                return new DynadimmerDualChannelFeature(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and short name come from FeatureSet rather than from the featureId and
            // readableName arguments; only featureVersion is passed through.
            return new DynadimmerDualChannelViewModel(FeatureSet.DynadimmerDualChannel.FeatureId, FeatureSet.DynadimmerDualChannel.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ViewModelInitializer.Initialize(properties, viewModel);
        }
    }
}
