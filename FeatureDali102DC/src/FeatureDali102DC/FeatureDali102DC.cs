using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali102DC
{
    /// <summary>
    /// This class handles creating the viewModel, scripts, dataHandler, also initializing the viewmodel.
    /// </summary>
    public partial class FeatureDali102DC : IFeaturePlugin
    {
        /// <summary>
        /// This property returns the featureId of this feature
        /// </summary>
        public string FeatureId => FeatureSet.Dali102DC.FeatureId;

        /// <summary>
        /// This method returns the relevant script for the device based on its command set
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Matching is case-sensitive and exact. Any other script id gets null, so callers must
            // check the result before use.
            switch (scriptId)
            {
                case "Dali102DC":
                    return new Dali102DcChannelSettings(commManager);
            }

            return null;
        }

        /// <summary>
        /// This method returns the Dali102DC viewModel
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored. The id and short name always
            // come from FeatureSet, so the view model's identity stays fixed.
            return new Dali102DCViewModel(FeatureSet.Dali102DC.FeatureId, FeatureSet.Dali102DC.ShortName, featureVersion);
        }

        /// <summary>
        /// This method initializes anything that can't be done from within a featureViewModel
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Throws if the view model is null or is not Dali102DCViewModelData. Properties that
            // are not DALI-102 leave the model untouched.
            ViewModelSynchronizer.ApplyProperties(properties, viewModel);
        }

        /// <summary>
        /// Returns the DALI102DC dataHandler
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A new handler is created for each call and bound to the given view model. featureSet
            // and privilegesData are not used.
            return new Dali102DCDataHandler(viewModel);
        }
    }
}
