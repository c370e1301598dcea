/*
 * Lamp selection view model that subscribes its handlers at construction and, in Copy, detaches
 * them while base state is overwritten, signals one change, then reattaches them.
 */
using FeatureGenerics.ViewModel;

namespace FeatureLampSelection
{
    public sealed class LampSelectionViewModel : LampSelectionViewModelData
    {
        public LampSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);
            // A single change signal covers the whole copy and is sent before the handlers are
            // reattached.
            InvokeViewModelChanged();

            SubscribeEvents();
        }
    }
}
