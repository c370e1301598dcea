/*
 * Plugs the LED variant of the feature into the host, keyed to FeatureSet.DynadimLed. It reuses
 * DynadimmerViewModel but pairs it with DynadimmerDataHandler2, a single dim control script, and
 * DynadimmerLoader for device properties.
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
    public class FeatureDynadimmerLed : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.DynadimLed.FeatureId; }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The as cast turns a view model of another type into null before it reaches the
            // handler.
            return new DynadimmerDataHandler2(viewModel as DynadimmerViewModel);

        }

        /// <summary>
        /// Only the dim control script id is recognised; every other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.DynadimLed.Script.DimControlScriptId)
            {
                return new DynadimmerLedFeature(commManager);
            }
            return null;
        }

        /// <summary>
        /// The id and short name always come from FeatureSet.DynadimLed, whatever featureId and
        /// readableName are passed.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new DynadimmerViewModel(FeatureSet.DynadimLed.FeatureId, FeatureSet.DynadimLed.ShortName, featureVersion);

        }

        /// <summary>
        /// Uses DynadimmerLoader, not the DynadimmerSync used by the plain variant; readNode is not
        /// used.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DynadimmerLoader.LoadDeviceProperties(properties, viewModel);
        }
    }
}
