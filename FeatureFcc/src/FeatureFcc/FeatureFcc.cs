/*
 * Plugin entry point for the Fcc feature that hands out its script, view model and data handler.
 * GetScript recognises a single script id and returns null for every other id. GetViewModel
 * ignores the id and name arguments and always uses the FeatureSet.Fcc values. InitializeViewModel
 * does nothing.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;

namespace FeatureFcc
{
	public class FeatureFcc : IFeaturePlugin
	{

        public string FeatureId => FeatureSet.Fcc.FeatureId;

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
            // The id is compared with a StringTable string, and any other id yields null, which
            // callers must handle.
            if (scriptId == StringTable.ns(28052))
            {
                return new FccFeatureScript(commManager);
            }
            return null;
        }

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// The featureId, readableName and specialParametersObject arguments are ignored.
			return new FccViewModel(Utility.FeatureSet.Fcc.FeatureId, Utility.FeatureSet.Fcc.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// Only the view model and privileges are passed on, and featureSet is not used.
			return new FccDataHandler(viewModel, privilegesData);
		}
	}
}
