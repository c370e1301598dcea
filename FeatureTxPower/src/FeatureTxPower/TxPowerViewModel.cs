/*
 * View model for the TxPower feature that subscribes to its events on construction. When copying
 * from another model it unsubscribes, raises a change notification, copies, then resubscribes.
 */
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics;

namespace FeatureTxPower
{
    public sealed class TxPowerViewModel : TxPowerViewModelData
    {
        public TxPowerViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            InvokeViewModelChanged(false);

            base.Copy(model);

            SubscribeEvents();
        }
    }
}
