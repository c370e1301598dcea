using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureEcoFactoryLink
{
    /// <summary>
    /// Plug-in of the EcoFactoryLink feature: creates its view model and its data handler.
    /// </summary>
    public class FeatureEcoFactoryLink : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.EcoFactoryLink.FeatureId;

        /// <summary>
        /// The feature has no script (its data handler reads and writes nothing on a device), so
        /// every script id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.EcoFactoryLink.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new FactoryLinkViewModel(FeatureSet.EcoFactoryLink.FeatureId, FeatureSet.EcoFactoryLink.ShortName, featureVersion);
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
            return new FactoryLinkDataHandler(viewModel as FactoryLinkViewModel);
        }
    }
}
