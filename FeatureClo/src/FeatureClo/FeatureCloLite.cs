/*
 * Plugs the CLO Lite variant into the feature framework. It builds a CloLiteViewModel and its data
 * handler, and answers the Lite script id with the same CloDeviceFeature script the full CLO
 * plugin uses for its manual script.
 */
namespace FeatureClo
{
    using CommLayer;

    using DeviceLayerInterface;

    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;

    using NetworkLayout;

    using Utility;

    public class FeatureCloLite : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId 
        {
            get
            {
                return FeatureSet.CloLite.FeatureId;
            }
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler when the model is not a CloLiteViewModel.
            return new CloLiteDataHandler(viewModel as CloLiteViewModel);
        }


        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Exact, case-sensitive match; unknown ids return null.
            if (string.Equals(scriptId, ScriptStrings.CloLiteScript))
            {
                return new CloDeviceFeature(commManager);
            }

            return null;
        }


        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // Id and readable name always come from FeatureSet.CloLite, whatever is passed in.
            return new CloLiteViewModel(FeatureSet.CloLite.FeatureId, FeatureSet.CloLite.ShortName, featureVersion);
        }

        /// <summary>
        /// Does nothing, so device properties never change a Lite model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
