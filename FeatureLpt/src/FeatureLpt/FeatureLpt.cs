using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLpt
{
    /// <summary>
    /// Plugin entry for the LPT feature; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureLpt : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Lpt.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // No file names the script id; it is the script's class name. Any other id returns
                // null, so callers must check.
                case nameof(LptMemoryBankHandler):
                    return new LptMemoryBankHandler(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet, whatever featureId or
            // readableName is passed.
            return new LptViewModel(FeatureSet.Lpt.FeatureId, FeatureSet.Lpt.ShortName, featureVersion);
        }

        /// <summary>
        /// The part has no initializer; nothing of the device sets the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) { }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast yields null when the view model is of another type.
            return new LptDataHandler(viewModel as LptViewModel);
        }
    }
}
