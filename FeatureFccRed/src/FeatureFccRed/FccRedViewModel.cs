using FeatureGenerics.ViewModel;

namespace FeatureFccRed
{
    /// <summary>
    /// The view model
    /// </summary>
    public sealed class FccRedViewModel : FccRedViewModelData
    {
        /// <summary>
        /// Constructor - creates a new <see cref="FccRedViewModel"/> object.
        /// </summary>
        /// <param name="featureId">The CloSE feature identifier</param>
        /// <param name="readableName">A human readable name for the feature</param>
        /// <param name="featureVersion">The version of the feature (major version only)</param>
        /// <param name="featureIdExtension">The feature ID extension</param>
        public FccRedViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Notifications are active from construction onward.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies properties from a given instance of a similar data object to this one
        /// </summary>
        /// <param name="model">The object from which to copy</param>
        public override void Copy(FeatureViewModel model)
        {
            // Notifications are paused first so the per-property changes made during the copy do
            // not each raise their own events.
            this.UnsubscribeEvents();
            base.Copy(model);
            // One change announcement covers the whole copy, raised before notifications are
            // resumed.
            this.InvokeViewModelChanged();
            this.SubscribeEvents();
        }
    }
}
