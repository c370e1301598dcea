/*
 * Concrete NTC-on-LED-set view model that subscribes to parameter change events at construction
 * and pauses them around Copy.
 */
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public sealed class NtcOnLedSetViewModel : NtcOnLedSetViewModelData
    {
        public NtcOnLedSetViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing first keeps the validate-and-notify handlers from firing while
            // base.Copy overwrites values.
            this.UnsubscribeEvents();

            base.Copy(model);

            this.SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
