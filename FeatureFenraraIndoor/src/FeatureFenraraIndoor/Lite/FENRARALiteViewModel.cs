/*
 * View model that subscribes its events when built; copying detaches them, copies base state,
 * reattaches them and then raises a change notification.
 */
namespace FeatureFenraraIndoor.Lite
{
    using FeatureGenerics.ViewModel;

    public sealed class FENRARALiteViewModel : FENRARALiteViewModelData
    {
        public FENRARALiteViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached for the whole of base.Copy.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
