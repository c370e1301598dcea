/*
 * Serves as the plugin entry point that hands the host the objects for the coded-light PWM
 * feature. GetScript yields a CodedLightPwmMemory only for the script id "CodedLightPwmViewModel"
 * and null for any other id. GetViewModel always takes its id and short name from FeatureSet and
 * ignores the featureId and readableName arguments. The data handler wraps the view model it is
 * given and casts that model, so it should come from GetViewModel.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLightPwm
{
    public class FeatureCodedLightPwm : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.CodedLightPwm.FeatureId; }
        }

        #region IFeaturePlugin Members

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            if (scriptId == "CodedLightPwmViewModel") return new CodedLightPwmMemory(commManager);
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
            string readableName = null, object specialParametersObject = null)
        {
            return new CodedLightPwmViewModel(FeatureSet.CodedLightPwm.FeatureId, FeatureSet.CodedLightPwm.ShortName, featureVersion);
        }

        /// <summary>
        /// Has an empty body, so a view model needs no device-specific setup before use.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new CodedLightPwmDataHandler(viewModel);
        }

        #endregion
    }
}
