using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiveCooling
{
    /// <summary>
    /// Active cooling feature plugin.
    /// </summary>
    public class FeatureActiveCooling : IFeaturePlugin
    {
        /// <summary>
        /// The plugin is looked up by this ID, so it must match the ID passed to the view model
        /// below.
        /// </summary>
        public string FeatureId => FeatureSet.ActiveCooling.FeatureId;

        /// <summary>
        /// No file holds a script that derives from ActiveCoolingScript (the FanController versions
        /// left out of the build read banks that no file gives), so no script ID is known and every
        /// ID returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId, readableName and specialParametersObject arguments are ignored; the view
        /// model always uses the active cooling ID and short name.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiveCoolingViewModel(FeatureSet.ActiveCooling.FeatureId, FeatureSet.ActiveCooling.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer: the view model keeps the defaults and ranges it sets itself.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        /// <summary>
        /// If viewModel is not an ActiveCoolingViewModel, the cast yields null and the handler
        /// receives null.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiveCoolingDataHandler(viewModel as ActiveCoolingViewModel);
        }
    }
}
