/*
 * Plugin entry point that builds the device-info pieces on request: a TagMemoryWriter script for
 * one matching script id, a DeviceInfoViewModel for a feature version, and a DeviceInfoDataHandler
 * over that view model. The class has no fields, so every call builds new objects.
 */
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using NetworkLayout;
using CommLayer;
using DeviceLayerInterface;

namespace FeatureDeviceInfo
{
    public class FeatureDeviceInfo : IFeaturePlugin
    {
        #region Properties
        public string FeatureId { get { return FeatureSet.DeviceInfo.FeatureId; } }
        #endregion

        #region Methods
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other id, including null, yields null.
            if (scriptId == StringLookup.nf(15744))
                return new TagMemoryWriter(commManager);

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // featureId, readableName and specialParametersObject are ignored; the id and short
            // name always come from FeatureSet.DeviceInfo.
            return new DeviceInfoViewModel(FeatureSet.DeviceInfo.FeatureId, FeatureSet.DeviceInfo.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast passes null for any view model that is not a DeviceInfoViewModel, such
            // as a plain DeviceInfoViewModelData.
            return new DeviceInfoDataHandler(viewModel as DeviceInfoViewModel);
        }
        #endregion
    }
}
