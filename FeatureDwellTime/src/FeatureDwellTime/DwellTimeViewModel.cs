using FeatureGenerics.ViewModel;

namespace FeatureDwellTime
{
    /// <summary>
    /// View model of the dwell time feature being used by the feature manager
    /// </summary>
    public sealed class DwellTimeViewModel : DwellTimeViewModelData
    {
        public DwellTimeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.Copy(FeatureViewModel)" />
        public override void Copy(FeatureViewModel model)
        {
            // Event handlers are detached while the base copy runs, so the many field changes do
            // not each raise change notifications.
            UnsubscribeEvents();

            base.Copy(model);
            // Listeners get one change notification after the copy finishes.
            InvokeViewModelChanged(true);

            // Handlers are reattached so later edits raise events again.
            SubscribeEvents();
        }
    }
}
