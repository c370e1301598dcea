/*
 * Plugin entry point for the coded light injector feature: it reports the feature id and hands out
 * the activation script, a view model and a data handler built around a given view model.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLightInjector
{
    public partial class FeatureCodedLightInjector : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.CodedLightInjector.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only this exact, case-sensitive id yields a script; any other id returns null.
            if (scriptId == "CodedLightInjector_ActivationScript")
                return new CodedLightInjector2(commManager);
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // featureId, readableName and the special parameters are ignored; the FeatureSet id
            // and short name are always used.
            return new CodedLightInjectorViewModel(FeatureSet.CodedLightInjector.FeatureId, FeatureSet.CodedLightInjector.ShortName, featureVersion);
        }

        /// <summary>
        /// Does nothing; the view model is left unchanged.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // featureSet and privilegesData are not used.
            return new CodedLightInjectorDataHandler(viewModel);
        }
    }
}
