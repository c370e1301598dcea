/*
 * Extends the mode model so its event subscriptions are attached after construction and detached
 * while copying.
 */
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public sealed class ActiLumeWiredModeViewModel : ActiLumeWiredModeViewModelData
    {
        public ActiLumeWiredModeViewModel(string featureId, string readableName, int mode, int numberOfModes, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, mode, numberOfModes, fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached while base.Copy replaces state, then are reattached before a
            // single change notification.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
