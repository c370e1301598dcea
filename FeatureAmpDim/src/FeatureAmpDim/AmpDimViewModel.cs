/*
 * Subscribes to events when built; copying another model detaches them, copies through the base,
 * reattaches them, then raises a change notification.
 */
namespace FeatureAmpDim
{
    public sealed class AmpDimViewModel : AmpDimViewModelData
    {
        public AmpDimViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();
            // The flag passed is whether ParameterTable.mr(1) is nonzero.
            base.InvokeViewModelChanged(ParameterTable.mr(1) != 0);
        }

    }

}
