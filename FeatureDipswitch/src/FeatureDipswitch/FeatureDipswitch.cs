/*
 * Connects the dipswitch feature to the generic feature framework. It reports the feature id, maps
 * script ids to the dipswitch read and write scripts, and creates the view model, its data handler
 * and the UI visibility setup. The view model created here is the type that GetDataHandler expects
 * to receive.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics.DataHandler;

namespace FeatureDipswitch
{
    public class FeatureDipswitch : IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.Dipswitch.FeatureId;
            }
        }

        #region Script Methods
        /// <summary>
        /// The view model is cast with as, so a view model that is not a DipswitchViewModel reaches
        /// the handler as null.
        /// </summary>
        public FeatureDataHandlerBase
        GetDataHandler(
            FeatureViewModel        viewModel,
            IFeatures               featureSet = null,
            PrivilegesData          privilegesData = null) =>

            new DipswitchDataHandler(viewModel as DipswitchViewModel);

        public FeatureScript
        GetScript(
            string                  scriptId,
            ICommunicationManager   commManager,
            object                  specialParametersObject = null)
        {
            // Script ids are matched by string equality. The read id yields the synchronizer, the
            // write id yields the processor, and any other id, including null, returns null.
            if (scriptId == AppStrings.Script_Read)
            {
                return new DipswitchSettingsSynchronizer(commManager);
            }
            else if (scriptId == AppStrings.Script_Write)
            {
                return new DipswitchSettingsProcessor(commManager);
            }

            return null;
        }

        #endregion

        #region View Model Methods

        /// <summary>
        /// The feature id and short name come from FeatureSet.Dipswitch, and only the version comes
        /// from the caller.
        /// </summary>
        public FeatureViewModel
        GetViewModel(
            int                     featureVersion,
            string                  featureId = null,
            string                  readableName = null,
            object                  specialParametersObject = null) =>

            new DipswitchViewModel(
                FeatureSet.Dipswitch.FeatureId,
                FeatureSet.Dipswitch.ShortName,
               featureVersion);

        /// <summary>
        /// Setting up visibilities of UI elements
        /// </summary>
        public void 
        InitializeViewModel(
            IDeviceProperties       properties, 
            FeatureViewModel        viewModel, 
            NetworkNode             readNode = null)
        {
            // Visibility setup is passed to ViewModelInitializer with the device properties and
            // the view model.
            ViewModelInitializer
                .setupDipswitch(
                    properties,
                    viewModel);
        }

        #endregion
    }
}
