using CommLayer;
using DeviceLayerInterface;
using FeatureDali207DC;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali207
{
    /// <summary>
    /// DALI 207 feature plugin.
    /// </summary>
    public class FeatureDali207 : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali207.FeatureId;

        /// <summary>
        /// The fast fade time and dimming curve stand first in the DALI 207 bank that the DALI 207 DC
        /// script reads and writes, so that script serves this feature under the id the DC plug-in
        /// asks it by; any other script ID returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.Dali207DC.ConfigurationPower)
            {
                return new Dali207DCScriptV1(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Dali207.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali207ViewModel(FeatureSet.Dali207.FeatureId, FeatureSet.Dali207.ShortName, featureVersion);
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
            return new Dali207DataHandler(viewModel);
        }
    }
}
