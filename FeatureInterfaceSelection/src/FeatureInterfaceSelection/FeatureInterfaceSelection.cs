/*
 * Plugin entry point that hands out the interface-selection feature's parts: a view model built
 * from the id and short name in FeatureSet.InterfaceSelection, a data handler wrapping that view
 * model, the one script it recognises, and view-model initialisation through ViewModelInitializer.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureInterfaceSelection
{
    public class FeatureInterfaceSelection : IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.InterfaceSelection.FeatureId;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The view model is cast with "as", so a view model of any other type reaches the
            // handler as null; featureSet and privilegesData are not used.
            return new InterfaceSelectionDataHandler(viewModel as InterfaceSelectionViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only InterfaceSelectionScript.ScriptId is recognised; any other id falls through to
            // return null, so callers must check the result.
            switch (scriptId)
            {
                case InterfaceSelectionScript.ScriptId:
                    return new InterfaceSelectionScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are not used; the id and name always come
            // from FeatureSet.InterfaceSelection, and only featureVersion is passed through.
            return new InterfaceSelectionViewModel(FeatureSet.InterfaceSelection.FeatureId, FeatureSet.InterfaceSelection.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ViewModelInitializer.Initialize(properties, viewModel);
        }
    }
}
