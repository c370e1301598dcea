using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiLume
{
    /// <summary>
    /// Plug-in of one scene of a wired ActiLume (dim behaviour and level of each channel).
    /// </summary>
    public class FeatureActiLumeWiredScene : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeWiredScene.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives; the special parameter
        /// is the view model's full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeWiredSceneFeature(commManager, specialParametersObject is bool fullFunctionality && fullFunctionality);
        }

        /// <summary>
        /// The special parameters are the factory's ActiLumeSceneId and HasOwp (full
        /// functionality); the scene id is the view model's extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            dynamic scene = specialParametersObject;
            return new ActiLumeWiredSceneViewModel(FeatureSet.ActiLumeWiredScene.FeatureId, FeatureSet.ActiLumeWiredScene.ShortName,
                (int)scene.ActiLumeSceneId, (bool)scene.HasOwp, featureVersion, (int)scene.ActiLumeSceneId);
        }

        /// <summary>
        /// No initializer file holds the wired scene: the scene defaults of the node's device and
        /// version apply, as the wired mode's initializer applies the mode defaults.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (readNode is DeviceNode deviceNode)
            {
                ((ActiLumeWiredSceneViewModelData)viewModel).ApplyDeviceDefaults(ActiLumeWiredSceneDefaultsFactory.GetDefaults(deviceNode.Name, deviceNode.Version));
            }
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWiredSceneHandler(viewModel as ActiLumeWiredSceneViewModel);
        }
    }
}
