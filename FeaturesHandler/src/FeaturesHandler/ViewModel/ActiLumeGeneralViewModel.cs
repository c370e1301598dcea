/*
 * Feature view model that subscribes its events when built, and wraps copying from another model
 * in an unsubscribe and a resubscribe.
 */
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public sealed class ActiLumeGeneralViewModel : ActiLumeGeneralViewModelData
    {
        public ActiLumeGeneralViewModel(string featureId, string readableName, bool fullFunctionality,
            int featureVersion = 1, int? featureIdExtension = null) : base(featureId,
            readableName,
            fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events stay detached until both the copy and the change notification raised with
            // false have finished.
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged(false);
            SubscribeEvents();
        }
    }
}
