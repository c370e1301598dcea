using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureFccRed
{
    /// <summary>
    /// Feature plugin implementation for Fcc Red feature
    /// </summary>
    public partial class FeatureFccRed : IFeaturePlugin
    {
        #region constants
        public string FeatureId => FeatureSet.FccRed.FeatureId;
        #endregion
        /// <summary>
        /// Returns the script object for the given script id
        /// </summary>
        /// <returns>Script object specific to this module, or null</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The match is exact and case-sensitive. Any other script id returns null.
            if (scriptId == "FCC RED")
            {
                return new FeatureBankReader(commManager);
            }

            return null;
        }

        /// <summary>
        /// Returns a ViewModel object specific to the feature in plugin
        /// </summary>
        /// <returns>ViewModel object specific to this module</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet.FccRed, whatever featureId or
            // readableName the caller passes.
            return new FccRedViewModel(FeatureSet.FccRed.FeatureId, FeatureSet.FccRed.ShortName, featureVersion);
        }

        /// <summary>
        /// Initialize ViewModel with the values obtained from Properties
        /// </summary>
        /// <param name="properties">Used to initialize the featuredata at run time</param>
        /// <param name="viewModel">ViewModel to Initialize</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // This throws if viewModel is null or is not FCC RED view model data.
            FccRedInitializer.InitializeFccRedViewModel(properties, viewModel);
        }

        /// <summary>
        /// This method is used to get the feature specific Data Handler object
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns>Data Handler object specific to the feature in plugin</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Each call creates a new handler bound to the given view model.
            return new FccRedDataHandler(viewModel);
        }
    }
}
