/*
 * Feature view model that subscribes to events when built; Copy detaches those subscriptions
 * around the base copy, then reattaches them and raises one change notification.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali207MC
{
    public sealed class Dali207MCViewModel : Dali207MCViewModelData
    {
        public bool IsPartialWrite { get; set; }

        public Dali207MCViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            // The base copy runs while no subscriptions are attached.
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
