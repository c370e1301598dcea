using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureSrBridgeLoadSpecification
{
	/// <summary>
	/// Plugin entry for the SR bridge load specification feature; hands out its view model, its
	/// initializer and data handler.
	/// </summary>
	public class FeatureSrBridgeLoadSpecification : IFeaturePlugin
	{
		public string FeatureId => FeatureSet.SrBridgeLoadSpecification.FeatureId;

		/// <summary>
		/// No file holds a load specification script, so every script id returns null and callers
		/// must check.
		/// </summary>
		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// The id and short name always come from FeatureSet, whatever featureId or
			// readableName is passed.
			return new SrBridgeLoadSpecificationViewModel(FeatureSet.SrBridgeLoadSpecification.FeatureId, FeatureSet.SrBridgeLoadSpecification.ShortName, featureVersion);
		}

		/// <summary>
		/// The readNode argument is not used; the device's properties set the power limit's maximum and
		/// which settings the model has.
		/// </summary>
		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			SrBridgeLoadSpecificationMapper.ApplyProperties(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// The as-cast yields null when the view model is of another type.
			return new SrBridgeLoadSpecificationDataHandler(viewModel as SrBridgeLoadSpecificationViewModel);
		}
	}
}
