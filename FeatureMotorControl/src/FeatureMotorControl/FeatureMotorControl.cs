/*
 * Plugs the motor control feature into the generic feature framework. It builds a view model from
 * the MotorControl feature set's id and short name, a data handler that wraps that view model, and
 * a script chosen by script id. Only the ConstValues.PI id yields a script. View model
 * initialization does nothing.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureMotorControl
{
    public class FeatureMotorControl : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.MotorControl.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler when the view model is not a
            // MotorControlViewModel; the feature set and privileges arguments are not used.
            return new MotorControlDataHandler(viewModel as MotorControlViewModel);
        }

        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // A null id becomes an empty string, which falls to the default and returns null like
            // any unknown id.
            switch (scriptId ?? string.Empty)
            {
                case ConstValues.PI:
                    return new MotorControlScriptV1(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special parameters are ignored; id and name always
            // come from FeatureSet.MotorControl.
            return new MotorControlViewModel(FeatureSet.MotorControl.FeatureId, FeatureSet.MotorControl.ShortName, featureVersion);
        }

        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
        }
    }
}
