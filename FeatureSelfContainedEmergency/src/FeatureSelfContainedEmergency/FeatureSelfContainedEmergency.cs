/*
 * Connects the self-contained emergency feature to a plugin host. It reports the feature id and
 * builds a view model with that feature's id, short name and the caller's version. It fills the
 * model from device properties through the shared initializer and wraps it in a data handler. It
 * also maps one script id to a battery-config device script. GetDataHandler casts its model with
 * "as", so a view model of any other type reaches the handler as null.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using NetworkLayout;

namespace FeatureSelfContainedEmergency
{
    public class FeatureSelfContainedEmergency : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.SelfContainedEmergency.FeatureId; }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new SelfContainedEmergencyHandler(viewModel as SelfContainedEmergencyViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only this id yields a script. Any other id returns null, so callers must check the
            // result.
            if (scriptId == SelfContainedEmergencyScriptIds.UpdateSelfContainedEmergencyPrivileges)
            {
                return new BatteryConfigDevice(commManager);
            }
            else
            {
                return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, FeatureSet.SelfContainedEmergency.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            FeatureInitializer.InitializeViewModel(properties, viewModel);
        }
    }
}
