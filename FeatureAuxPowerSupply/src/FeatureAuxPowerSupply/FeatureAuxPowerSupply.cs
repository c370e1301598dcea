/*
 * Plugin entry point that exposes the auxiliary power supply feature to the host: it reports the
 * feature id and builds the view model, the data handler and the write script. The view model it
 * creates is the object the data handler then wraps.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureAuxPowerSupply;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureAuxPowerSupply
{
    public class FeatureAuxPowerSupply : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.AuxPowerSupply.FeatureId; }
        }

        /// <summary>
        /// Only the write script id yields a script, a bank-access object bound to the given
        /// communication manager; every other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case Scripts.WriteScript:
                    return new AuxSupplyBankAccess(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet, and only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new AuxPowerSupplyViewModel(FeatureSet.AuxPowerSupply.FeatureId, FeatureSet.AuxPowerSupply.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new AuxPowerSupplyDataHandler(viewModel);
        }
    }
}
