using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureStartFadeUpTime
{
    /// <summary>
    /// AdjustableStartupTimeViewModel contains all visible data that the user handles
    /// Whenever the it is changed CopyToModel should be called
    /// </summary>
    public sealed class AdjustableStartupTimeViewModel : AdjustableStartupTimeViewModelData
    {
        /// <summary>
        /// Constructs Viewmodel object, with updated default values and validators
        /// </summary>
        public AdjustableStartupTimeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribe to events in constructor (since they should always be subscribed to..) This will have the effect that
            // SetValuesFromModelData is called when a value is changed.
            SubscribeEvents();
        }

        /// <summary>
        /// Copies data from another AdjustableStartupTimeViewModel instance.
        /// </summary>
        /// <param name="model">The instance to be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy so the copied values do not each raise change
            // handling; they are reattached and a single change notification follows.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
