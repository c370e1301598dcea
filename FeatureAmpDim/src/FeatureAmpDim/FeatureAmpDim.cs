/*
 * Plugin entry point that builds the AmpDim view model, its data handler and its scripts for the
 * feature framework, all tied to FeatureSet.AmpDim.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureAmpDim
{
    public class FeatureAmpDim : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.AmpDim.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // If viewModel is not an AmpDimViewModel, the as cast hands null to the handler.
            return new AmpDimDataHandler(viewModel as AmpDimViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Script ids are matched against two lookup strings; any other id yields null.
            if (scriptId == StringLookup.Get(30159))
            {
                return new MemoryBankDevice(commManager);
            }
            else if (scriptId == StringLookup.Get(30160))
            {
                return new VoltageLevelWriter(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and short name come from FeatureSet.AmpDim; the featureId and readableName
            // arguments are not used.
            return new AmpDimViewModel(FeatureSet.AmpDim.FeatureId, FeatureSet.AmpDim.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
