/*
 * Plugin for the Fenrara indoor feature. It builds a data handler bound to
 * FeatureSet.FenraraIndoor and returns a script object for a given script id. It also creates the
 * indoor view model with schedule validation callbacks and fills a view model from device
 * properties through FenraraIndoorBinder. The members are virtual so that FeatureNtcOnLedSet can
 * reuse GetScript and replace the feature set, the view model and the loader.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;

namespace FeatureFenraraIndoor
{
    public class FeatureFenraraIndoor : IFeaturePlugin
    {
        public virtual string FeatureId => FeatureSet.FenraraIndoor.FeatureId;
        /// <summary>
        /// featureSet and privilegesData are not used. The 'as' cast gives a null view model unless
        /// a FENRARAIndoorViewModel is passed in.
        /// </summary>
        public virtual FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            return new FenraraIndoorDataHandler(viewModel as FENRARAIndoorViewModel, FeatureSet.FenraraIndoor);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Maps five script ids to script classes, and any other id returns null. The cast on
            // the last branch gives the nested conditional one common type, FeatureScript.
            return scriptId == FeatureScriptCommands.MTPI_SET_LED_ENGINE_ON ? new DimmerController(commManager) : scriptId == FeatureScriptCommands.MTPI_SET_LED_ENGINE_BLOCK ? new DimmerControllerRevised(commManager) : (scriptId == FeatureScriptCommands.MTPI_SET_PRODUCT_TYPE ? new ResistanceFeature(commManager) : (scriptId == FeatureScriptCommands.MTPI_GET_LEDLIGHTENGINESENABLED ? new EnabledFeature(commManager) : (scriptId == FeatureScriptCommands.MTPI_SET_LEDLIGHTENGINESENABLED ? (FeatureScript)new NtcSettingFeature(commManager) : null)));
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored. The id and short name always come
        /// from FeatureSet.FenraraIndoor.
        /// </summary>
        public virtual FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The view model gets FenraraIndoorScheduleValidator's validate and value-changed
            // handlers as callbacks.
            return new FENRARAIndoorViewModel(FeatureSet.FenraraIndoor.FeatureId, FeatureSet.FenraraIndoor.ShortName,
                FenraraIndoorScheduleValidator.LightEngine_OnModelValidate, FenraraIndoorScheduleValidator.LightEngine_OnModelValueChanged,
                featureVersion);
        }

        public virtual void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            FenraraIndoorBinder.ApplyProperties(properties, viewModel);
        }
    }
}
