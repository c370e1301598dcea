using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Class providing ViewModel mapping for general setup of Acti-Lume feature.
    /// Majority of logic is implemented in the base class.
    /// </summary>
    public sealed class ActiLumeGeneralViewModel
        : ActiLumeGeneralViewModelData
    {
        /// <summary>
        /// Subscribes only after base construction has finished.
        /// </summary>
        public ActiLumeGeneralViewModel(string featureId, string readableName, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = default(int?))
            : base(featureId, readableName, fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribes while base values are copied, so per-field change handlers do not fire
            // halfway through the copy.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            // Raised once after the copy, because the per-field events were suppressed during it.
            InvokeViewModelChanged(false);
        }
    }
}
