/*
 * Plugs the full CLO feature into the feature framework: it reports the CLO feature id, creates
 * the CLOViewModel and its CloDataHandler, picks one of two scripts by id, and fills a model from
 * device properties through ViewModelInitializer.
 */
namespace FeatureClo
{
    using CommLayer;

    using DeviceLayerInterface;

    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.Validator;
    using FeatureGenerics.ViewModel;

    using NetworkLayout;

    using Utility;

    public class FeatureClo : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId 
        {
            get
            {
                return FeatureSet.Clo.FeatureId;
            }
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The cast yields null when viewModel is not a CLOViewModel, and that null goes
            // straight to the handler.
            return new CloDataHandler(viewModel as CLOViewModel);
        }


        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Ids are matched exactly and case-sensitively. The schedule script writes through
            // memory banks, while the manual script reuses CloDeviceFeature. Any other id gives
            // null.
            if (string.Equals(scriptId, FeatureGenerics.Scripts.ScriptStrings.CLOScript))
            {
                return new MemoryBankScheduleScript(commManager);
            }

            if (string.Equals(scriptId, FeatureGenerics.Scripts.ScriptStrings.CLOManualScript))
            {
                return new CloDeviceFeature(commManager);
            }

            return null;
        }


        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; id and name always come from
            // FeatureSet.Clo.
            return new CLOViewModel(FeatureSet.Clo.FeatureId, FeatureSet.Clo.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Throws for a null model or one that is not CLOViewModelData. Otherwise copies the
            // clip interval into StepValue, throwing if it is 0, and copies the maximum power
            // level into MaxDimLevel.
            ViewModelInitializer.Populate(properties, viewModel);
        }
    }
}
