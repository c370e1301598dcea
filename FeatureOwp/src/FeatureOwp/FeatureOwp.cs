/*
 * Plugs the Owp feature into the host. It hands out three things: a view model built from the
 * fixed Owp id and short name, a file data handler bound to that view model, and a device script
 * chosen by script id. The view model from GetViewModel is the one GetDataHandler expects back.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureOwp
{
    public class FeatureOwp : IFeaturePlugin
    {        
        public string FeatureId => FeatureSet.Owp.FeatureId;

        /// <summary>
        /// Only featureVersion is used; the optional id, name and parameters are ignored in favour
        /// of the FeatureSet.Owp values.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new OwpViewModel(FeatureSet.Owp.FeatureId, FeatureSet.Owp.ShortName, featureVersion);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast yields null for any view model that is not an OwpViewModel.
            return new OwpFileDataHandler(viewModel as OwpViewModel, privilegesData);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {

        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Fixed lookup from script id to script version; the ids are not in version order, and
            // an unknown id returns null.
            switch (scriptId)
            {
                case "10427":
                    return new OwpScriptV1(commManager);
                case "10423":
                    return new OwpScriptV2(commManager);
                case "10435":
                    return new OwpScriptV3(commManager);
                case "10463":
                    return new OwpScriptV4(commManager);
                case "10475":
                    return new OwpScriptV5(commManager);
                case "10471":
                    return new OwpScriptV6(commManager);
                case "10483":
                    return new OwpScriptV7(commManager);
                default:
                    return null;
            }
        }
    }
}
