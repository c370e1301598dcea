/*
 * Exposes the step dimming feature to the feature framework by supplying its script, view model,
 * view-model initializer and data handler. GetDataHandler expects the view model built by
 * GetViewModel.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using CommLayer;

namespace FeatureStepDimming
{
    public class FeatureStepDimming : IFeaturePlugin
    {

        public string FeatureId { get { return FeatureSet.StepDimming.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case  "StepDimmingScript":
                    return new StepDimmingFeature(commManager);
            }
            // Any other script id, including null, gets no script.
            return null;
        }
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored, so the id and short name
            // always come from FeatureSet.StepDimming.
            return new StepDimmingViewModel(FeatureSet.StepDimming.FeatureId, FeatureSet.StepDimming.ShortName, featureVersion);
        }
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // readNode is not passed on.
            FeatureInitializer.InitializeViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast yields null rather than throwing when the view model is of another type.
            return new StepDimmingHandler(viewModel as StepDimmingViewModel);
        }
    }
}
