/*
 * Plugs the touch-and-dim feature into the host feature framework by handing out its view model,
 * data handler, initialization logic and device scripts. GetViewModel always builds a
 * TouchAndDimViewModel, which GetDataHandler expects back and InitializeViewModel fills from
 * device properties through TouchAndDimSynchronizer. GetScript maps a script identifier to one of
 * four script classes, each built on the caller's communication manager.
 */
namespace FeatureTouchAndDim
{
    using CommLayer;
    using DeviceLayerInterface;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;
    using static Utility.FeatureSet;

    public class FeatureTouchAndDim : IFeaturePlugin
    {
        public string FeatureId =>
            TouchAndDim.FeatureId;

        /// <summary>
        /// The view model is cast with "as", so a view model of any other type reaches the handler
        /// as null; featureSet and privilegesData are not used.
        /// </summary>
        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null) => 
            new TouchAndDimDataHandler(viewModel as TouchAndDimViewModel);

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == StringLookup.nh(32289))
            {
                return new BrownOutLevelFeature(commManager);
            }
            if (scriptId == StringLookup.nh(32277))
            {
                return new IgnoreToggleLimitsFeature(commManager);
            }
            if (scriptId == StringLookup.nh(32505))
            {
                return new TouchAndDimSetting(commManager);
            }
            if (scriptId == StringLookup.nh(32493))
            {
                return new TouchAndDimFeature(commManager);
            }
            // An identifier that matches none of the four looked-up strings, including null,
            // yields null instead of throwing.
            return null;
        }

        /// <summary>
        /// featureId, readableName and specialParametersObject are ignored: the id and short name
        /// always come from the TouchAndDim constants, and only the version varies.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new TouchAndDimViewModel(TouchAndDim.FeatureId, TouchAndDim.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            TouchAndDimSynchronizer.ValidateAndApply(properties, viewModel);
        }
    }
}
