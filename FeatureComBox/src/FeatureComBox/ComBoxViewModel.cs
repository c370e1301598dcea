/*
 * Sealed combo-box view model that subscribes events on construction and, when copying,
 * unsubscribes, copies base state, resubscribes, then raises a change notification.
 */
using FeatureGenerics.ViewModel;


namespace FeatureComBox
{
    public sealed class ComBoxViewModel : ComBoxViewModelData
    {
        public ComBoxViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are dropped around the base copy and restored afterwards, so the copy
            // runs unsubscribed.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            // Raised last, after resubscribing, with whether ChangeFlags.mq(0) is nonzero.
            InvokeViewModelChanged(ChangeFlags.mq(0) != 0);
        }
    }
}
