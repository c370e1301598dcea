/*
 * Plugs the Lanralin multi-channel feature into the host. GetScript picks the V1 or V2 script by
 * id, and GetViewModel builds the view model. InitializeViewModel then fills that model from
 * device properties through ViewModelInitializer, and GetDataHandler wraps it in a data handler.
 */
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLanralinMultiChannel
{
    public class FeatureLanralinMultiChannel : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.LanralinMultiChannel.FeatureId;

        public  FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the two known script versions are matched; any other id, including null,
            // returns null rather than throwing.
            if (scriptId == ScriptId.LanralinMultiChannelV1)
            {
                return new LanralinMultiChannelScriptV1(commManager);
            }
            else if (scriptId == ScriptId.LanralinMultiChannelV2)
            {
                return new LanralinMultiChannelScriptV2(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // Id and short name always come from the feature set; the featureId and readableName
            // arguments are not used, and only featureVersion is passed on.
            LanralinMultiChannelViewModel viewModel = new LanralinMultiChannelViewModel(FeatureSet.LanralinMultiChannel.FeatureId, FeatureSet.LanralinMultiChannel.ShortName, featureVersion);
            return viewModel;
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Throws if viewModel is null or is not the multi-channel data type; see
            // ViewModelInitializer.
            ViewModelInitializer.Initialize(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A model that is not an LanralinMultiChannelViewModel reaches the handler as null.
            return new LanralinMultiChannelDataHandler(viewModel as LanralinMultiChannelViewModel);
        }
    }
}
