/*
 * Scene view model that adds event handling to its base data. It subscribes on construction; when
 * copying from another model, it unsubscribes during the base copy, resubscribes, and then raises
 * one change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel {
    public sealed class ActiLumeWiredSceneViewModel : ActiLumeWiredSceneViewModelData {
        public ActiLumeWiredSceneViewModel(string featureId, string readableName, int scene,
            bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            :
                base(featureId, readableName, scene,
                    fullFunctionality, featureVersion, featureIdExtension) {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model) {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }

    }
}
