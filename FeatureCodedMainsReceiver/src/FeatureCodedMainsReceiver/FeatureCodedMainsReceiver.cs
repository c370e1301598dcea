using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedMainsReceiver
{
    /// <summary>
    /// Coded mains receiver feature plugin.
    /// </summary>
    public class FeatureCodedMainsReceiver : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedMainsReceiver.FeatureId;

        /// <summary>
        /// No file holds a coded mains receiver script, so every script ID returns null; the
        /// control output goes to and from project files only.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.CodedMainsReceiver.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedMainsReceiverViewModel(FeatureSet.CodedMainsReceiver.FeatureId, FeatureSet.CodedMainsReceiver.ShortName, featureVersion);
        }

        /// <summary>
        /// The view model takes its limits and defaults from its own constructor; no device
        /// property is applied to it here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedMainsReceiverDataHandler(viewModel);
        }
    }
}
