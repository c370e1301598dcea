using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.DataHandler;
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
    /// Plug-in of the ActiLume general settings.
    /// </summary>
    public class FeatureActiLumeGeneral : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeGeneral.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives; the special parameter
        /// is the view model's full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeGeneralScript(commManager, specialParametersObject is bool fullFunctionality && fullFunctionality);
        }

        /// <summary>
        /// The special parameter is the full functionality flag of the device.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeGeneralViewModel(FeatureSet.ActiLumeGeneral.FeatureId, FeatureSet.ActiLumeGeneral.ShortName,
                specialParametersObject is bool fullFunctionality && fullFunctionality, featureVersion);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ActiLumeViewModelConfigurator.Configure(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeGeneralDataHandler(viewModel as ActiLumeGeneralViewModel);
        }
    }
}
