using FeatureGenerics.ViewModel;

namespace FeatureDriverAddressing
{
    /// <summary>
    /// View model of the driver addressing feature being used by the feature manager
    /// </summary>
    public sealed class DriverAddressingViewModel : DriverAddressingViewModelData
    {
        public DriverAddressingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.Copy(FeatureViewModel)" />
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached during the copy and listeners get one change notification after it.
            UnsubscribeEvents();

            base.Copy(model);
            InvokeViewModelChanged(true);

            SubscribeEvents();
        }
    }
}
