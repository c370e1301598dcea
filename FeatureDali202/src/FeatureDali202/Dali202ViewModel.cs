using FeatureGenerics.ViewModel;

namespace FeatureDali202
{
    public sealed class Dali202ViewModel
        : Dali202ViewModelData
    {
        #region Constructor

        public Dali202ViewModel(string featureId, string readableName,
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
