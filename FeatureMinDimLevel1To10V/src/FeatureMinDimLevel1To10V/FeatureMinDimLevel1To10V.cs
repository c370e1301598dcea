using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using CommLayer;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Plugin entry point for the 1–10 V minimum dimming level feature; it hands out the view
    /// model, data handler and device scripts.
    /// </summary>
    public class FeatureMinDimLevel1To10V : IFeaturePlugin
    {
        /// <summary>
        /// Feature ID
        /// </summary>
        public string FeatureId => FeatureSet.MinDimLevelOneToTenVolt.FeatureId;

        /// <summary>
        /// The DataHandler object contains methods to save and load feature data from, and to, the feature set file.
        /// They also contain methods that returns data to ViewModels
        /// </summary>
        /// <param name="viewModel">The view model</param>
        /// <param name="featureSet">The feature set</param>
        /// <param name="privilegesData">The privileges data</param>
        /// <returns>The feature data handler</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The "as" cast yields null when the view model is of another type, so the handler
            // then receives null instead of throwing here.
            return new MinDimLevelDataHandler(viewModel as MinDimLevel1To10VViewModel);
        }

        /// <summary>
        /// Return a script object according to scriptId argument.
        /// Scripts gets and sets data to the device.
        /// </summary>
        /// <param name="scriptId">The script ID</param>
        /// <param name="commManager">Communication manager</param>
        /// <param name="specialParametersObject">Special parameters for script</param>
        /// <returns>A feature script</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Script IDs are compared against message code lookups; an ID matching none of the
            // branches falls through to null.
            if (scriptId == MessageCodes.ob(19610))
            {
                return new EnableFeatureController(commManager);
            }
            else if (scriptId == MessageCodes.ob(19694))
            {
                return new CurveSelectionFeature(commManager);
            }
            else if (scriptId == MessageCodes.ob(19682))
            {
                return new DimToOffFeature(commManager);
            }
            else if (scriptId == MessageCodes.ob(19702))
            {
                return new MinDimLevelReader(commManager);
            }
            else if (scriptId == MessageCodes.ob(19648))
            {
                return new ProgramMinDimLevelWriter(commManager);
            }

            // Callers get null for an unknown script ID and must check for it.
            return null;
        }

        /// <summary>
        /// Return the viewModel object according to featureVersion argument.
        /// ViewModels prepares data for the view
        /// </summary>
        /// <param name="featureVersion">The feature version</param>
        /// <param name="featureId">The feature ID</param>
        /// <param name="readableName">The readable ID</param>
        /// <param name="specialParametersObject">Special parameter for script</param>
        /// <returns>The feature view model</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the ID and short name always
            // come from the feature set, and only the version varies.
            return new MinDimLevel1To10VViewModel(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, FeatureSet.MinDimLevelOneToTenVolt.ShortName, featureVersion, null);
        }

        /// <summary>
        /// Initialize the viewModel with all data needed.  Device properties are used in this method. For instance; min and max dim level of the devices.
        /// </summary>
        /// <param name="properties">The device properties</param>
        /// <param name="viewModel">The view model</param>
        /// <param name="readNode">The network node</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Device properties such as min and max dim level are copied into the view model here.
            MinDimLevelMapper.SyncFeatureFromViewModel(properties, viewModel);
        }
    }
}
