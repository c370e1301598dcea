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
    /// Plug-in of one ActiLume mode.
    /// </summary>
    public class FeatureActiLumeMode : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeMode.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives; the special parameter
        /// is the view model's full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeModeScript(commManager, specialParametersObject is bool fullFunctionality && fullFunctionality);
        }

        /// <summary>
        /// The special parameters are the factory's ActiLumeModeId (also the feature id extension)
        /// and HasOwp (the full functionality flag).
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            var arguments = (IDictionary<string, object>)specialParametersObject;
            var mode = (int)arguments["ActiLumeModeId"];
            return new ActiLumeModeViewModel(FeatureSet.ActiLumeMode.FeatureId, FeatureSet.ActiLumeMode.ShortName, mode,
                (bool)arguments["HasOwp"], featureVersion, mode);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ActiLumeNodeUpdater.UpdateFromNode(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeModeDataHandler(viewModel as ActiLumeModeViewModel);
        }
    }
}
