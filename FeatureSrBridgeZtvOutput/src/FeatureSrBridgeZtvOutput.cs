using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureSrBridgeZtvOutput
{
    /// <summary>
    /// Plugin entry for the SR bridge ZTV output feature; hands out its view model and data handler.
    /// </summary>
    public class FeatureSrBridgeZtvOutput : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.SrBridgeZtvOutput.FeatureId;

        /// <summary>
        /// No file holds a ZTV output script, so every script id returns null and callers must
        /// check.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet, whatever featureId or
            // readableName is passed.
            return new SrBridgeZtvOutputViewModel(FeatureSet.SrBridgeZtvOutput.FeatureId, FeatureSet.SrBridgeZtvOutput.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer; nothing of the device sets the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) { }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast yields null when the view model is of another type.
            return new SrBridgeZtvOutputDataHandler(viewModel as SrBridgeZtvOutputViewModel);
        }
    }
}
