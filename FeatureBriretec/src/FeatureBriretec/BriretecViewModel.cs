using FeatureGenerics.ViewModel;

namespace FeatureBriretec
{
    public sealed class BriretecViewModel
        : BriretecViewModelData
    {
        #region Constructor

        public BriretecViewModel(string featureId, string readableName,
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
