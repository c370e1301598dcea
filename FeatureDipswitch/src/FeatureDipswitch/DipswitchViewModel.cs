/*
 * Makes event subscription idempotent by guarding the base subscribe and unsubscribe calls with a
 * private flag. Copy detaches handlers while the base state is replaced, reattaches them, then
 * raises a change notification.
 */
namespace FeatureDipswitch
{
    public sealed class DipswitchViewModel : DipswitchViewModelData
    {
        public DipswitchViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Records whether base handlers are attached, so repeated SubscribeEvents or
        /// UnsubscribeEvents calls reach the base only once per state change.
        /// </summary>
        private bool _subscribed = false;

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            base.InvokeViewModelChanged(false);
        }

        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                base.SubscribeEvents();
                _subscribed = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                base.UnsubscribeEvents();
                _subscribed = false;
            }
        }
    }
}
