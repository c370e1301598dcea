using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLampSelection
{
    /// <summary>
    /// Plug-in entry point of the lamp selection feature (memory bank script LampSelectionFeature).
    /// </summary>
    public class LampSelectionPlugin : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.LampSelection.FeatureId; } }

        /// <summary>
        /// The script is named by its class; any other id yields null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == nameof(LampSelectionFeature))
                return new LampSelectionFeature(commManager);

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new LampSelectionViewModel(FeatureId, FeatureSet.LampSelection.ShortName, featureVersion);
        }

        /// <summary>
        /// Left empty: the lamps come from the device through the script.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new LampSelectionDataHandler(viewModel as LampSelectionViewModel, FeatureSet.LampSelection);
        }
    }

    /// <summary>
    /// Plug-in entry point of the generic lamp selection feature (script LampSelectionFeature2);
    /// it shares the view model and data handler of the lamp selection feature.
    /// </summary>
    public class GenericLampSelectionPlugin : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.GenericLampSelection.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == nameof(LampSelectionFeature2))
                return new LampSelectionFeature2(commManager);

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new LampSelectionViewModel(FeatureId, FeatureSet.GenericLampSelection.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new LampSelectionDataHandler(viewModel as LampSelectionViewModel, FeatureSet.GenericLampSelection);
        }
    }
}
