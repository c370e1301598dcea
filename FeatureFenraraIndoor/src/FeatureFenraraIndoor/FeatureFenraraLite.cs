/*
 * Plugin for the Fenrara Lite feature. It builds a FenraraLiteDataHandler and serves one script
 * id. Its view model is created from FeatureSet.FenraraLite with the requested version.
 * InitializeViewModel does nothing, so device properties are not applied to the view model.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.Lite;
using NetworkLayout;
using Utility;

namespace FeatureFenraraIndoor
{
    public class FeatureFenraraLite : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.FenraraLite.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The 'as' cast gives a null view model unless an FENRARALiteViewModel is passed in.
            return new FenraraLiteDataHandler(viewModel as FENRARALiteViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only MTPL_SET_FIRST_LEVELFAST_SECTOR yields a script, and every other id returns
            // null.
            return scriptId == FeatureScriptCommands.MTPL_SET_FIRST_LEVELFAST_SECTOR ? new FenraraLiteScript(commManager) : null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored in favour of
            // FeatureSet.FenraraLite.
            return new FENRARALiteViewModel(FeatureSet.FenraraLite.FeatureId, FeatureSet.FenraraLite.ShortName, featureVersion);
        }

        /// <summary>
        /// The view model keeps whatever state its constructor gave it.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
