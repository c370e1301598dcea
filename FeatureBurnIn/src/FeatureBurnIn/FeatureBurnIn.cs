/*
 * Connects the burn-in feature to the plugin host. It builds the burn-in view model, wraps that
 * model in a data handler, and supplies the screen-settings writer script. GetDataHandler expects
 * the model type that GetViewModel creates.
 */
namespace FeatureBurnIn
{
    using CommLayer;
    using DeviceLayerInterface;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// Plugin entry point for the burn-in feature.
    /// </summary>
    public class FeatureBurnIn : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.BurnIn.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the screen-settings writer id is recognized; any other id yields null.
            if (scriptId == ScreenSettingsWriter.ScriptId)
            {
                return new ScreenSettingsWriter(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // Only featureVersion is passed through; the id and name always come from
            // FeatureSet.BurnIn, whatever arguments are given.
            return new BurnInViewModel(FeatureSet.BurnIn.FeatureId, FeatureSet.BurnIn.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Not used in this feature
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler, instead of throwing here, when viewModel is
            // not a BurnInViewModel.
            return new BurnInDataHandler(viewModel as BurnInViewModel);
        }
    }
}
