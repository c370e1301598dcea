using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDloDls
{
    /// <summary>
    /// Plug-in of the DLO/DLS feature: creates its view model and its data handler.
    /// </summary>
    public class FeatureDloDls : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DloDls.FeatureId;

        /// <summary>
        /// DloDlsScript is abstract and no file holds a script built on it (nor its bank and
        /// offsets), so every script id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.DloDls.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new DloDlsViewModel(FeatureSet.DloDls.FeatureId, FeatureSet.DloDls.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer; no device property is applied to the view model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new DloDlsDataHandler(viewModel);
        }
    }
}
