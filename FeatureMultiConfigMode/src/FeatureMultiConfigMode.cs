/*
 * Plugs the multi-config-mode feature into the generic feature framework by handing out its
 * script, view model, initializer and data handler. A caller builds the view model with
 * GetViewModel, fills it with InitializeViewModel and then wraps it with GetDataHandler.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMultiConfigMode;
using NetworkLayout;
using Utility;
using FeatureGenerics.Scripts;
using FeatureSet = Utility.FeatureSet;

namespace FeatureMultiConfigMode
{
    public class FeatureMultiConfigMode : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.MultiConfigMode.FeatureId; }
        }

        /// <summary>
        /// A script is returned only for the id "MultiConfigModeV1"; any other id returns null, so
        /// callers must check the result.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case "MultiConfigModeV1":
                    return new MultiConfigModeScriptV1(commManager);
            }
            return null;
        }

        /// <summary>
        /// Only featureVersion is taken from the arguments; the id and short name always come from
        /// FeatureSet.MultiConfigMode.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new MultiConfigModeViewModel(FeatureSet.MultiConfigMode.FeatureId, FeatureSet.MultiConfigMode.ShortName, featureVersion);
        }

        /// <summary>
        /// The initializer throws if viewModel is null or is not a MultiConfigModeViewModelData.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            MultiConfigModeViewModelInitializer.Init(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new MultiConfigModeDataHandler(viewModel);
        }
    }
}
