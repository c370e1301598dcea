using FeatureGenerics.ViewModel;

namespace FeatureQuickLampStart
{
    public sealed class QuickLampStartViewModel
        : QuickLampStartViewModelData
    {
        #region Constructor

        public QuickLampStartViewModel(string featureId, string readableName,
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
