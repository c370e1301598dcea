/*
 * Sealed read-only combo box view model that copies state from another feature view model while
 * its event subscriptions are detached.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureComBox
{
    public sealed class ComBoxReadOnlyViewModel : ComBoxReadOnlyViewModelData
    {
        public override void Copy(FeatureViewModel model)
        {
            // Detached for the copy and reattached afterwards, with one change notification raised
            // in between.
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged();
            SubscribeEvents();
        }

        public ComBoxReadOnlyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribes only after the base constructor has run.
            SubscribeEvents();
        }
    }
}
