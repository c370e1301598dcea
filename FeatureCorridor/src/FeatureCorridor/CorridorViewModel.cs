/*
 * Corridor view model that subscribes to events when built and keeps them detached while Copy
 * overwrites its state.
 */
namespace FeatureCorridor
{
    public sealed class CorridorViewModel : CorridorViewModelData
    {
        public CorridorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            // Fires again after resubscribing, because the inner Copy already raised a
            // notification while events were detached.
            base.InvokeViewModelChanged(false);
        }
    }
}
