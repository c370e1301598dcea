/*
 * Concrete view model for the bridge load feature. Copy detaches event subscriptions, copies state
 * through the base class, forces one change notification, then reattaches the subscriptions.
 */
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;

namespace FeatureSrBridgeLoadSpecification
{
	public sealed class SrBridgeLoadSpecificationViewModel : SrBridgeLoadSpecificationViewModelData
	{
		public SrBridgeLoadSpecificationViewModel(string featureId, string readableName,
			int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
		}

		public override void Copy(FeatureViewModel model)
		{
			UnsubscribeEvents();

			base.Copy(model);
			InvokeViewModelChanged(forceFireEvent: true);

			SubscribeEvents();
		}
	}
}
