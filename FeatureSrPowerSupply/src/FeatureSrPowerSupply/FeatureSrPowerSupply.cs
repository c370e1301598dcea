/*
 * Plugs the SR power supply feature into the feature framework: it hands out its read and write
 * scripts, builds its view model from the feature's own id and short name, fills that model from
 * device properties, and wraps it in a data handler.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using CommLayer;

#pragma warning disable 1591

namespace FeatureSrPowerSupply
{
    public class FeatureSrPowerSupply : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.SrPowerSupply.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Script ids are compared by ordinal string equality, and both scripts share the
            // caller's communication manager.
            if (scriptId == Scripts.ScriptWrite)
            {
                return new MemoryBankWriter(commManager);
            }

            if (scriptId == Scripts.ScriptRead)
            {
                return new PowerSupplyMonitorScript(commManager);
            }

            // Any other id, null included, yields null, so callers must check the result.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            // The passed featureId, readableName and special parameters are ignored; only the
            // version varies.
            return new SrPowerSupplyViewModel(FeatureSet.SrPowerSupply.FeatureId, Utility.FeatureSet.SrPowerSupply.ShortName,
                featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            PropertyBinder.ApplyProperties(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast hands the handler null when the view model is of another type.
            return new SrPowerSupplyDataHandler(viewModel as SrPowerSupplyViewModel);
        }
    }
}
