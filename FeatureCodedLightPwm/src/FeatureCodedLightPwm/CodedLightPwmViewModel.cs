using System;

namespace FeatureCodedLightPwm
{
    /// Example ViewModel
    public sealed class CodedLightPwmViewModel : CodedLightPwmViewModelData
    {
        /// constructor
        public CodedLightPwmViewModel(String featureId, String readableName, int featureVersion = 1, int? featureIdExtension = default(int?)) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Events are subscribed from construction on; Copy detaches and reattaches them around
            // its work.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies the content of the specified template to the current instance
        /// </summary>
        /// <param name="model">the source model this instance is updated with</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached while the base copy runs and reattached only afterwards, so
            // the copy is reported once, by the call below.
            this.UnsubscribeEvents();
            {
                base.Copy(model);
                this.SubscribeEvents();
                // This runs after resubscribing, so the single change notice covers the whole
                // copied state.
                this.InvokeViewModelChanged(ConstantTable.sb(0) != 0);
            }
        }
    }
}
