/*
 * Adds a Copy override that unsubscribes events while base.Copy takes state from another model,
 * then resubscribes and raises a single change notification.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCloDualChannel
{
    public class CloDualChannelViewModel : CloDualChannelViewModelData
    {
        public CloDualChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) { }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(ConstantLookup.ld(2) != 0);
        }
    }
}
