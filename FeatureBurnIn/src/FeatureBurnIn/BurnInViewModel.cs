using FeatureGenerics.ViewModel;

namespace FeatureBurnIn
{
    /// <summary>
    /// The burn-in view model the plug-in hands out and the burn-in screens show; it listens to
    /// its own parameters' changes.
    /// </summary>
    public sealed class BurnInViewModel : BurnInViewModelData
    {
        public BurnInViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Events are detached during the copy so the copied values do not raise change
        /// notifications one by one.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
