/*
 * Plugin entry point that creates the CCT feature's parts: a BankedMemoryDevice script, a
 * CctViewModel and a CctDataHandler. It also initializes the view model from device properties
 * through CctValidator.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCct
{
    public class FeatureCct : IFeaturePlugin
    {
        #region Properties
        public string FeatureId => FeatureSet.Cct.FeatureId;

        #endregion Properties

        #region IFeaturePlugin

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the CCT values script id is served. Any other id gets null.
            if (scriptId == FeatureSet.Cct.Values)
            {
                return new BankedMemoryDevice(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored. The id and short name always
            // come from FeatureSet.Cct.
            return new CctViewModel(FeatureSet.Cct.FeatureId, FeatureSet.Cct.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
           CctValidator.Apply(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Expects the model created by GetViewModel, because the handler casts its Model to
            // CctViewModelData.
            return new CctDataHandler(viewModel as CctViewModel);
        }

        #endregion IFeaturePlugin
    }
}
