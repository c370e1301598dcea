/*
 * Entry point of the DALI power supply feature, handing out its script, view model and data
 * handler. GetScript knows only one script id. GetViewModel ignores the optional id and name and
 * always uses the feature's own id and short name. GetDataHandler expects the view model produced
 * by GetViewModel.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDaliPowerSupply
{
    public class FeatureDaliPowerSupply : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DaliPowerSupply.FeatureId;

        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id yields null, so callers must check the result.
            if (scriptId == "FeatureDaliPowerSupplyScript")
            {
                return new NetworkMemoryBankController(commManager);
            }
            else
            {
                return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new DaliPowerSupplyViewModel(FeatureSet.DaliPowerSupply.FeatureId, FeatureSet.DaliPowerSupply.ShortName, featureVersion);
        }

        /// <summary>
        /// Nothing is set from the device properties, so the view model keeps its constructor
        /// state.
        /// </summary>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The `as` cast gives null for a view model of another type, and that null goes to the
            // handler unchecked.
            return new DaliPowerSupplyDataHandler(viewModel as DaliPowerSupplyViewModel);
        }
    }
}
