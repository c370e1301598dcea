using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureComBox
{
    /// <summary>
    /// Plug-in of the ComBox feature: creates its view model and its data handler.
    /// </summary>
    public class FeatureComBox : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ComBox.FeatureId;

        /// <summary>
        /// No script of the ComBox settings builds (no file gives their bank and offsets), so every
        /// script id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.ComBox.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ComBoxViewModel(FeatureSet.ComBox.FeatureId, FeatureSet.ComBox.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer; no device property is applied to the view model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new ComBoxDataHandler(viewModel as ComBoxViewModel);
        }
    }
}
