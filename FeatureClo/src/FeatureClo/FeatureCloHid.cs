/*
 * Plugs the CLO HID variant into the feature framework. It builds a CloHidViewModel and its data
 * handler and returns CloHidScript for the HID script id only. InitializeViewModel leaves the
 * model untouched.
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

    public class FeatureCloHid : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId 
        {
            get
            {
                return FeatureSet.CloHid.FeatureId;
            }
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null because of the as cast.
            return new CloHidFeatureDataHandler(viewModel as CloHidViewModel);
        }


        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the exact CloHidScript id is recognised; every other id gives null.
            if (string.Equals(scriptId,  ScriptStrings.CloHidScript))
            {
                return new CloHidScript(commManager);
            }

            return null;
        }


        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and name arguments are ignored in favour of FeatureSet.CloHid.
            return new CloHidViewModel(FeatureSet.CloHid.FeatureId, FeatureSet.CloHid.ShortName, featureVersion);
        }

        /// <summary>
        /// Reads nothing from the device properties, so the model keeps the values its constructor
        /// set.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
