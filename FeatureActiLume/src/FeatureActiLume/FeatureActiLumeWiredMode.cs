using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiLume
{
    /// <summary>
    /// Plug-in of one mode of a wired ActiLume (general values, channels and linking).
    /// </summary>
    public class FeatureActiLumeWiredMode : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeWiredMode.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives; the special parameter
        /// is the view model's full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeWiredModeFeature(commManager, specialParametersObject is bool fullFunctionality && fullFunctionality);
        }

        /// <summary>
        /// The special parameters are the factory's ActiLumeModeId, ActiLumeModeCount and HasOwp
        /// (full functionality); the mode id is the view model's extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            dynamic mode = specialParametersObject;
            return new ActiLumeWiredModeViewModel(FeatureSet.ActiLumeWiredMode.FeatureId, FeatureSet.ActiLumeWiredMode.ShortName,
                (int)mode.ActiLumeModeId, (int)mode.ActiLumeModeCount, (bool)mode.HasOwp, featureVersion, (int)mode.ActiLumeModeId);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ActiLumeWiredDefaultsInitializer.InitializeDefaults(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWiredModeDataHandler(viewModel as ActiLumeWiredModeViewModel);
        }
    }
}
