/*
 * Plugin entry point for the corridor feature: it returns the corridor view model and data
 * handler, maps three script ids to their script classes, and copies the device's enabled state
 * into a view model.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCorridor
{
    public class FeatureCorridor : IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.CorridorMode.FeatureId;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler for any view model that is not a
            // CorridorViewModel, including a CorridorViewModelData returned by Clone.
            return new CorridorDataHandler(viewModel as CorridorViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            FeatureScript result;
            // Ids are matched exactly and case-sensitively; any other id, or null, yields null.
            if (scriptId == "ReadLevels")
            {
                result = new LightLevelController(commManager);
            }
            else
            {
                if (scriptId == "ReadValues")
                {
                    result = new FadeDelayController(commManager);
                }
                else
                {
                    if (scriptId == "WriteValues")
                    {
                        result = new CorridorModeFeature(commManager);
                    }
                    else
                    {
                        result = null;
                    }
                }
            }
            return result;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // Always uses the corridor feature's own id and short name; of the caller's arguments
            // only featureVersion is passed on.
            return new CorridorViewModel(FeatureSet.CorridorMode.FeatureId, FeatureSet.CorridorMode.ShortName, featureVersion, default(int?));
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            CorridorSettingsBinder.SyncEnabledToModel(properties, viewModel);
        }
    }
}
