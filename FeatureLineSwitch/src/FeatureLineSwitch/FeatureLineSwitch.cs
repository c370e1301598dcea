using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureLineSwitch
{
    /// <summary>
    /// LineSwitch feature plugin implementation.
    /// </summary>
    public class FeatureLineSwitch : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        /// <summary>
        /// Unique id used to identify the feature
        /// </summary>
        public string FeatureId
        { 
            get
            {
                return FeatureSet.LineSwitch.FeatureId;
            }
        }

        /// <summary>
        /// Gets reference to a data handler for the given feature data version.
        /// </summary>
        /// <param name="viewModel"> The ViewModel of the feature </param>
        /// <param name="featureSet"> The feature set object </param> 
        /// <param name="privilegesData"> privilege information </param>
        /// <returns>data handler for the given feature data version.</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The cast yields null when the view model is not a LineSwitchViewModel, so the
            // handler then receives null rather than failing here.
            return new LineSwitchDataHandler(viewModel as LineSwitchViewModel);
        }

        /// <summary>
        /// Gets reference to the feature script handler for the given script id.
        /// </summary>
        /// <param name="scriptId"> id of the requested script </param>
        /// <param name="commManager"> communication manager used by the script </param>
        /// <param name="specialParametersObject"> additional parameters </param>
        /// <returns> the script handler or null if the script id is unknown </returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Script ids are compared by exact string equality in this order; an id matching none
            // of the lookups falls through to null.
            if (scriptId == StringLookup.of(27354))
            {
                return new LineSwitchFeature(commManager);
            }
            if (scriptId == StringLookup.of(27343))
            {
                return new FadeFeature(commManager);
            }
            if (scriptId == StringLookup.of(27324))
            {
                return new ExtendedFadeFeature(commManager);
            }
            if (scriptId == StringLookup.of(27281))
            {
                return new LineSwitchDevice(commManager);
            }
            if (scriptId == StringLookup.of(27270))
            {
                return new LevelBankWriter(commManager);
            }
            // Callers must handle null for any script id this plugin does not supply.
            return null;
        }

        /// <summary>
        /// Gets a reference to the feature version based view model for the given feature data version
        /// </summary>
        /// <param name="featureVersion"> feature data version </param>
        /// <param name="featureId"> feature id </param>
        /// <param name="readableName"> readable feature name </param>
        /// <param name="specialParametersObject"> additional parameters </param>
        /// <returns> the view model of the feature </returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The passed featureId, readableName and specialParametersObject are not used; id and
            // name always come from FeatureSet.LineSwitch, only the version is taken from the
            // caller.
            return new LineSwitchViewModel(FeatureSet.LineSwitch.FeatureId, FeatureSet.LineSwitch.ShortName, featureVersion, null);
        }

        /// <summary>
        /// Initializes the view model object for use
        /// </summary>
        /// <param name="properties"> device properties </param>
        /// <param name="viewModel"> view model to initialize </param>
        /// <param name="readNode"> network node that was read </param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Copies the device properties into the view model; the read node is not consulted.
            LineSwitchPropertyMapper.MapFromDeviceProperties(properties, viewModel);
        }

        #endregion
    }
}
