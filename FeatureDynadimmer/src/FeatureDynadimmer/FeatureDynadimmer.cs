/*
 * Acts as the host's factory for the Dynadim feature. Each request for a data handler, script or
 * view model is answered with a Dynadim-specific type. GetScript selects one of four script
 * classes by id. Device properties reach the view model through DynadimmerSync.
 */
using System.Timers;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmer
{
    public class FeatureDynadimmer : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.Dynadim.FeatureId; }
        }

        /// <summary>
        /// viewModel is cast with as, so a view model of another type reaches DynadimmerDataHandler
        /// as null; featureSet and privilegesData are not used.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            return new DynadimmerDataHandler(viewModel as DynadimmerViewModel);

        }

        /// <summary>
        /// Maps each of the four Dynadim script ids to its own script class, all built on the given
        /// communication manager. Any other id returns null, which callers must be ready for.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.Dynadim.Script.SceneScriptId)
            {
                return new DynadimFeature(commManager);
            }

            if (scriptId == FeatureSet.Dynadim.Script.ColorTempScriptId)
            {
                return new DynadimOverrideHandler(commManager);
            }

            if (scriptId == FeatureSet.Dynadim.Script.FadeControlScriptId)
            {
                return new DynadimmerFeature(commManager);
            }

            if (scriptId == FeatureSet.Dynadim.Script.ScheduleScriptId)
            {
                return new DynadimScenesFeature(commManager);
            }
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored: the id and short name always come
        /// from FeatureSet.Dynadim, and only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new DynadimmerViewModel(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName, featureVersion);

        }

        /// <summary>
        /// Delegates the copy of device properties to DynadimmerSync; readNode is not used.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DynadimmerSync.ApplyDeviceProperties(properties, viewModel);
        }
    }
}
