using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeZtvOutput
{
    public sealed class SrBridgeZtvOutputViewModel : SrBridgeZtvOutputViewModelData
    {
        public SrBridgeZtvOutputViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events are dropped while the base copy runs and re-attached afterwards; the base copy
            // raises the change notification.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();
        }
    }
}
