/*
 * Plugin entry point for the relay switched output feature, handing out the script, view model and
 * data handler the other files build on. Only the id "SrBridgeRelaySwitchedOutputUtilityScript"
 * yields a script, a RelaySwitchedOutputBankHandler; any other id returns null.
 */
using CommLayer;

using DeviceLayerInterface;

using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

using NetworkLayout;

using Utility;

namespace FeatureSrBridgeRelaySwitchedOutput
{
    public class FeatureSrBridgeRelaySwitchedOutput : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = default(object))
        {
            switch (scriptId)
            {
                case "SrBridgeRelaySwitchedOutputUtilityScript":
                    return new RelaySwitchedOutputBankHandler(commManager);
                default:
                    return null;
            }
        }

        /// <summary>
        /// featureId, readableName and specialParametersObject are ignored: id and short name
        /// always come from FeatureSet, and only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = default(object))
        {
            return new SrBridgeRelaySwitchedOutputViewModel(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, FeatureSet.SrBridgeRelaySwitchedOutput.ShortName, featureVersion);
        }

        #region empty and standard implementations
        /// <summary>
        /// Intentionally empty: nothing is taken from device properties.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) { }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast passes null when viewModel is not a
            // SrBridgeRelaySwitchedOutputViewModel.
            return new RelaySwitchedOutputDataHandler(viewModel as SrBridgeRelaySwitchedOutputViewModel);
        }
        #endregion
    }
}
