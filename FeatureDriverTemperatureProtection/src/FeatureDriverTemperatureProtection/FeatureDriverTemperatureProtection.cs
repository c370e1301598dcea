/*
 * Plugs the driver temperature protection feature into the generic feature framework by creating
 * its scripts, view model and data handler on request, and by passing view model initialization to
 * the static initializer.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDriverTemperatureProtection
{
    public class FeatureDriverTemperatureProtection : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DriverTemperatureProtection.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The parser id yields the primary script and the writer id the secondary one; any
            // other id returns null.
            if (scriptId == FeatureGenericScripts.Consts.SCRIPT_PARSER)
                return new TemperatureProtectionPrimary(commManager);

            return scriptId == FeatureGenericScripts.Consts.SCRIPT_WRITER 
                ? new TemperatureProtectionSecondary(commManager) 
                : null;
        }

        /// <summary>
        /// The featureId and readableName arguments are not used; the id and short name always come
        /// from FeatureSet.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null) => 
                                  new DriverTemperatureProtectionViewModel(FeatureSet.DriverTemperatureProtection.FeatureId, 
                                                                           FeatureSet.DriverTemperatureProtection.ShortName, 
                                                                           featureVersion);

        /// <summary>
        /// readNode is not used; initialization depends only on the properties and the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) => 
            DriverTemperatureProtectionInitializer.InitializeFromViewModel(properties, viewModel);

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null) =>
            new DriverTemperatureProtectionHandler(viewModel as DriverTemperatureProtectionViewModel);
    }
}
