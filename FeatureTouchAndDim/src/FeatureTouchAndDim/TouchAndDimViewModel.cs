using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureTouchAndDim
{
    public sealed partial class TouchAndDimViewModel : TouchAndDimViewModelData
    {
        public TouchAndDimViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default(int?))
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribing here means UI changes are handled from construction onward.
            SubscribeEvents();
        }

        /// <summary>
        /// Copy model into this.
        /// </summary>
        /// <param name="model">model object.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Temporarily unsubscribe from changes.
            UnsubscribeEvents();

            // Clone commmon members.
            base.Copy(model);

            // Invoke view model change.
            InvokeViewModelChanged(false);

            // Resubscribe any UI change events.
            SubscribeEvents();
        }
    }
}
