/*
 * View model for the CLO feature that keeps its event subscriptions attached across Copy.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;


namespace FeatureClo
{
    public sealed class CLOViewModel : CLOViewModelData
    {
        public CLOViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are dropped during base.Copy and restored before the single change
            // notification.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
