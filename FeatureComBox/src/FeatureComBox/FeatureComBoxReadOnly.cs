using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureComBox
{
    /// <summary>
    /// Plug-in of the read-only ComBox feature: creates its view model, its device info script and
    /// its data handler.
    /// </summary>
    public class FeatureComBoxReadOnly : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ComBoxReadOnly.FeatureId;

        /// <summary>
        /// The feature has one script, the device info reader, asked for by the feature id; any
        /// other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.ComBoxReadOnly.FeatureId)
            {
                return new DeviceInfoScript(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.ComBoxReadOnly.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ComBoxReadOnlyViewModel(FeatureSet.ComBoxReadOnly.FeatureId, FeatureSet.ComBoxReadOnly.ShortName, featureVersion);
        }

        /// <summary>
        /// The fields are only read from the unit; no device property is applied to the view
        /// model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new ComBoxReadOnlyDataHandler(viewModel as ComBoxReadOnlyViewModel);
        }
    }
}
