/*
 * Wraps the step-dimming data model with event handling: the constructor subscribes events, and
 * Copy detaches them while values are copied, reattaches them and then raises a change
 * notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureStepDimming
{
    public sealed class StepDimmingViewModel : StepDimmingViewModelData
    {
        #region Constructors

        public StepDimmingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion

        #region Methods

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            // base.Copy is StepDimmingViewModelData.Copy, which already raises
            // InvokeViewModelChanged(false) while events are detached, so the call below raises it
            // again with handlers attached.
            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }

        #endregion
    }
}
