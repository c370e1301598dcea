using FeatureGenerics.ViewModel;

namespace FeatureDali102MC
{
    public sealed class Dali102MCViewModel
        : Dali102MCViewModelData
    {
        #region Constructor

        public Dali102MCViewModel(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion

        #region Public Members

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are removed while base.Copy overwrites the state and are then
            // restored, matching the subscription made in the constructor.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();
        }

        #endregion
    }
}
