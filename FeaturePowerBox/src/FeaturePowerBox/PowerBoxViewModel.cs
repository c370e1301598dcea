/*
 * A concrete PowerBox view model that keeps its event subscriptions attached except while copying
 * from another model.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
namespace FeaturePowerBox
{
    public sealed class PowerBoxViewModel : PowerBoxViewModelData
    {
        public PowerBoxViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
        /// <summary>
        /// Subscriptions are detached around base.Copy, after a change notification with false,
        /// then reattached.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            InvokeViewModelChanged(false);
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
