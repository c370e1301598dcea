/*
 * Connects the reset-modules-values feature to the feature framework by reporting its id and
 * creating its view model, communication script and data handler. The data handler pairs the view
 * model produced by GetViewModel with the script, and the feature's values pass through it between
 * the model and the device.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

using FeatureGenerics;
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureResetModulesValuesCommand;

namespace FeatureResetModulesValuesCommand
{
    public class FeatureResetModulesValuesCommand : IFeaturePlugin
    {
     #region IFeaturePlugin
        public string FeatureId
        {
            get { return FeatureSet.ResetModulesValuesCommand.FeatureId; }
        }

        /// <summary>
        /// Only the "Application" script id yields a script; any other id, including null, returns
        /// null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == "Application")
                return new ResetModulesValuesCommandApplicationScript(commManager);
            
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; id and short name always come from
        /// FeatureSet, and only the version is taken from the caller.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ResetModulesValuesCommandViewModel(FeatureSet.ResetModulesValuesCommand.FeatureId, FeatureSet.ResetModulesValuesCommand.ShortName, featureVersion);            
        }

        /// <summary>
        /// Nothing is taken from the device properties here; the defaults are set in the view
        /// model's constructor.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {

            // The handler expects the typed view model created by GetViewModel.
            var typedModel = viewModel as ResetModulesValuesCommandViewModel;
            return new ResetModulesValuesCommandDataHandler(typedModel);
        }
     #endregion
    }
}
