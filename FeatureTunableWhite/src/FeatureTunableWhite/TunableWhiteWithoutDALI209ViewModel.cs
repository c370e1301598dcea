/*
 * Concrete tunable-white view model. It subscribes its events when constructed, and its Copy
 * unsubscribes around the base copy, resubscribes, then raises one view-model-changed
 * notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureTunableWhite
{
    public sealed class TunableWhiteWithoutDALI209ViewModel : TunableWhiteWithoutDALI209ViewModelData
    {
        public TunableWhiteWithoutDALI209ViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
    }
}
