/*
 * Adds event wiring to the view model data: the constructor subscribes to events, and Copy drops
 * those subscriptions while the base state is replaced, then subscribes again.
 */
using FeatureGenerics;

namespace FeatureOemTraceability
{
    public sealed class OemTraceabilityViewModel : OemTraceabilityViewModelData
    {
        #region Constructor/Destructor/Initialize

        public OemTraceabilityViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
             : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Subscriptions are removed before the base copy and restored after it, so the copy
            // runs with no handlers attached.
            UnsubscribeEvents();
            InvokeViewModelChanged(true);

            base.Copy(model);

            SubscribeEvents();
        }
        #endregion
    }
}
