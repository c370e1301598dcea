using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;


namespace FeatureCctMultiChannel
{
    /// <summary>
    /// Plug-in entry point for the CCT multichannel feature: it picks the script by id and provides
    /// the view model, data handler and view model initialization.
    /// </summary>
    public class FeatureCctMultiChannel : IFeaturePlugin
    {
        /// <summary>
        /// This property delivers the feature id.
        /// </summary>
        public string FeatureId
        {
            get { return FeatureSet.CctMultiChannel.FeatureId; }
        }

        /// <summary>
        /// This method returns a CctMultiChannelScript.
        /// </summary>
        /// <param name="scriptId">Script ID.</param>
        /// <param name="commManager">Communication Manager.</param>
        /// <param name="specialParametersObject">Special Object which can contain specific parameters.</param>
        /// <returns></returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each script id maps to its script version; any other id returns null, so callers
            // must check for null.
            if (scriptId == CctMultiChannelScriptV1.GET_CCT_SCRIPT_DATA_VERSION_1)
            {
                return new CctMultiChannelScriptV1(commManager);
            } 
            else if (scriptId == CctMultiChannelScriptV2.GET_CCT_SCRIPT_DATA_VERSION_2) 
            {
                return new CctMultiChannelScriptV2(commManager);
            }

            return null;
        }

        /// <summary>
        /// This method returns the CctMultiChannel view model.
        /// </summary>
        /// <param name="featureVersion">Version of the Cct feature -> same as ViewModel Id.</param>
        /// <param name="featureId">Feature ID. Optional parameter: can be set in order to tell the viewmodel, that it it a deviated implementation of a featureset member.</param>
        /// <param name="readableName">Name of the ViewModel. Optional parameter: can be set in order to tell the viewmodel, that it it a deviated implementation of a featureset member.</param>
        /// <param name="specialParametersObject">Object that contains further paramaters. null -> not additional parameters.</param>
        /// <returns>CctMultiChannel view model.</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // featureId and readableName are ignored; the view model always gets the feature set's
            // own id and short name.
            return new CctMultiChannelViewModel(FeatureSet.CctMultiChannel.FeatureId, FeatureSet.CctMultiChannel.ShortName, featureVersion);
        }

        /// <summary>
        /// This method returns the CctMultiChannel data handler.
        /// </summary>
        /// <param name="viewModel">CctMultiChannel view model.</param>
        /// <param name="featureSet">Optional: Alternative feature set. Can be set if the data handler must know its feature Ids. It can be info for the feature dependencies for example.</param>
        /// <param name="privilegesData">Privileges Data that are used to get the credentials of the currently logged user.</param>
        /// <returns>CctMultiChannelDataHandler.</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // If viewModel is not a CctMultiChannelViewModel, the `as` cast passes null to the
            // handler.
            return new CctMultiChannelDataHandler(viewModel as CctMultiChannelViewModel);
        }

        /// <summary>
        /// This method initializes the cct multi channel viewmodel depending on the Cct curves.
        /// </summary>
        /// <param name="properties">Device data.</param>
        /// <param name="viewModel">CctMultiChannel feature viewmodel data.</param>
        /// <param name="readNode">Node to read the parameters from.</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // properties and readNode are not used by the initializer beyond being passed on; only
            // the view model is changed.
            CctCurveInitializer.Initialize(properties, viewModel);
        }
    }
}
