/*
 * Connects the DALI 207 device-control feature to the generic feature framework by implementing
 * IFeaturePlugin. The script, view model and data handler methods each create a new object on
 * every call. View-model setup is handed to Dali207DCViewModelInitializer, which expects the model
 * produced by GetViewModel.
 */
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;
using FeatureGenerics.DataHandler;
using FeatureDali207DC;

namespace FeatureDali207DC
{
    /// <summary>
    /// Implements DALI 207 Device Control feature plugin interface.
    /// </summary>
    public class FeatureDali207DC: IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.Dali207DC.FeatureId;
            }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the configuration-power script id yields a script, built on the given
            // communication manager. Any other id, including null, returns null, so callers must
            // check the result.
            if (scriptId == FeatureSet.Dali207DC.ConfigurationPower)
            {
                return new Dali207DCScriptV1(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
            string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and specialParametersObject arguments are ignored; the
            // id and short name always come from FeatureSet.Dali207DC.
            return new Dali207DCViewModel(FeatureSet.Dali207DC.FeatureId, FeatureSet.Dali207DC.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // readNode is not used, and Init throws if viewModel is null or is not a
            // Dali207DCViewModelData.
            Dali207DCViewModelInitializer.Init(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            // featureSet and privilegesData are ignored; the handler is built from the view model
            // alone.
            return new Dali207DCDataHandler(viewModel);
        }
    }
}
