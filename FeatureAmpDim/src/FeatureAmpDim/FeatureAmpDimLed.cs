using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureAmpDim
{
    /// <summary>
    /// Plug-in of the AMP DIM LED feature: the AMP DIM view model under the AmpDimLed identity, with
    /// the AmpDimLed data handler and script.
    /// </summary>
    public class FeatureAmpDimLed : IFeaturePlugin
    {
        /// <summary>
        /// No file gives the script's id; it is the script's class name.
        /// </summary>
        internal const string ScriptId = "AmpDimFeature";

        public string FeatureId => FeatureSet.AmpDimLed.FeatureId;

        /// <summary>
        /// Because of the "as" cast, a view model of any other type reaches AmpDimLedDataHandler as
        /// null. featureSet and privilegesData are not used.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            return new AmpDimLedDataHandler(viewModel as AmpDimViewModel);
        }

        /// <summary>
        /// Returns null for any scriptId other than the one handled here, so callers must check for
        /// null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return scriptId == ScriptId ? new AmpDimFeature(commManager) : null;
        }

        /// <summary>
        /// featureId, readableName and specialParametersObject are ignored. The view model always
        /// gets the AmpDimLed identity.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new AmpDimViewModel(FeatureSet.AmpDimLed.FeatureId, FeatureSet.AmpDimLed.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
