/*
 * A view model whose Copy detaches its event subscriptions around the inherited copy, then
 * reattaches them before raising a change notification.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureSrPowerSupply
{
    public sealed class SrPowerSupplyViewModel : SrPowerSupplyViewModelData
    {
        public SrPowerSupplyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();

            // This notification is raised after resubscribing, whereas the notification from the
            // base Copy fires while the subscriptions are detached.
            InvokeViewModelChanged(false);
        }
    }
}
