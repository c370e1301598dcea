/*
 * Motor control view model that hooks its events on construction and, when copying another feature
 * view model, detaches them, copies base data, reattaches them and announces the change.
 */
using FeatureGenerics.ViewModel;

namespace FeatureMotorControl
{
    public sealed class MotorControlViewModel : MotorControlViewModelData
    {
        public MotorControlViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            base.Copy(model);
            this.SubscribeEvents();
            // Raised only after the copy finishes and events are reattached.
            base.InvokeViewModelChanged();
        }
    }
}
