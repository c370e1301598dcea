using System.Collections.Generic;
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
    /// Plug-in of one ActiLume scene.
    /// </summary>
    public class FeatureActiLumeScene : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeScene.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives; the special parameter
        /// is the view model's full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeFeature(commManager, specialParametersObject is bool fullFunctionality && fullFunctionality);
        }

        /// <summary>
        /// The special parameters are the factory's ActiLumeSceneId (also the feature id extension)
        /// and HasOwp (the full functionality flag).
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            var arguments = (IDictionary<string, object>)specialParametersObject;
            var scene = (int)arguments["ActiLumeSceneId"];
            return new ActiLumeSceneViewModel(FeatureSet.ActiLumeScene.FeatureId, FeatureSet.ActiLumeScene.ShortName, scene,
                (bool)arguments["HasOwp"], featureVersion, scene);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DeviceViewModelBinder.ApplyToSceneModel(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeSceneDataHandler(viewModel as ActiLumeSceneViewModel);
        }
    }
}
