using CommLayer;
using DeviceLayerInterface;
using FeatureLanralin;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLanralin
{
    public class FeatureLanralin : IFeaturePlugin
    {
        /// <summary>
        /// The plugin is identified by the shared Lanralin entry in FeatureSet, the same one used for
        /// the view model.
        /// </summary>
        public string FeatureId => FeatureSet.Lanralin.FeatureId;
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Script ids are compared by exact string equality; an id matching none of these gets
            // null, so callers must check for it.
            if (scriptId == StringLookup.oi(26004))
                return new LanralinConfigScript(commManager);
            if (scriptId == StringLookup.oi(25991))
                return new LanralinPwmScript(commManager);
            if (scriptId == StringLookup.oi(26107))
                return new LanralinCalibrationScript(commManager);
            if (scriptId == StringLookup.oi(26089))
                return new PwmFeatureDevice(commManager);
            if (scriptId == StringLookup.oi(26074))
                return new LanralinFeatureDevice(commManager);

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // featureId and readableName are ignored; the view model always takes the Lanralin id and
            // short name from FeatureSet.
            return new LanralinViewModel(FeatureSet.Lanralin.FeatureId, FeatureSet.Lanralin.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The mapper throws when viewModel is null or is not LanralinViewModelData.
            LanralinPropertiesMapper.InitializeLanralinViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null through the as cast instead
            // of throwing here.
            return new LanralinFeatureDataHandler(viewModel as LanralinViewModel);
        }

    }
}
