/*
 * Keeps the view model's own event handlers detached while another model's data is copied in, then
 * raises a single change notification. The constructor subscribes once, and Copy brackets
 * base.Copy with unsubscribe and resubscribe calls.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureFenraraIndoor.NtcOnLedSet
{
    /// <summary>
    ///     Partial view model
    /// </summary>
    public sealed class NtcOnLedSetViewModel : NtcOnLedSetViewModelData
    {
        #region Ctor
        public NtcOnLedSetViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        #endregion

        #region FeatureViewModel Members

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            // Runs while the handlers are detached, so the copy itself triggers nothing through
            // them.
            base.Copy(model);

            // One notification covers the whole copy, sent before the handlers are reattached.
            this.InvokeViewModelChanged(false);

            this.SubscribeEvents();
        }

        #endregion
    }
}
