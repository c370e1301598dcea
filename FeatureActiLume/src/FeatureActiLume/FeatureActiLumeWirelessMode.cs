using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.Scripts;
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
    /// Plug-in of one wireless ActiLume mode.
    /// </summary>
    public class FeatureActiLumeWirelessMode : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeWirelessMode.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeWirelessModeScript(commManager);
        }

        /// <summary>
        /// The special parameter is the mode id, also the feature id extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            var mode = (int)specialParametersObject;
            return new ActiLumeWirelessModeViewModel(FeatureSet.ActiLumeWirelessMode.FeatureId, FeatureSet.ActiLumeWirelessMode.ShortName,
                mode, featureVersion, mode);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ViewModelNodeBinder.ApplyToViewModel(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWirelessModeDataHandler(viewModel as ActiLumeWirelessModeViewModel);
        }
    }
}
