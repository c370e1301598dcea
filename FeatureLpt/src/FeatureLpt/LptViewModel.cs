/*
 * Sets up event subscriptions when constructed and detaches them while copying state from another
 * view model, then reattaches them and raises a change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureLpt
{
    public sealed class LptViewModel : LptViewModelData
    {
        public LptViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }


        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing here pairs with the later SubscribeEvents call, so each Copy leaves
            // handlers attached once rather than stacking them.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            base.InvokeViewModelChanged(ValueTable.ll(0) != 0);
        }
    }
}
