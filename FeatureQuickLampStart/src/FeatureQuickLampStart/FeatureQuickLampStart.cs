using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureQuickLampStart
{
    /// <summary>
    /// Quick lamp start feature plugin.
    /// </summary>
    public class FeatureQuickLampStart : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.QuickLampStart.FeatureId;

        /// <summary>
        /// No file holds a quick lamp start script, so every script ID returns null; the enabled
        /// switch goes to and from project files only.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.QuickLampStart.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new QuickLampStartViewModel(FeatureSet.QuickLampStart.FeatureId, FeatureSet.QuickLampStart.ShortName, featureVersion);
        }

        /// <summary>
        /// The view model holds only its enabled switch; no device property is applied to it here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new QuickLampStartDataHandler(viewModel);
        }
    }
}
