/*
 * Keeps the line-switch view model subscribed to its events from construction on, and copies
 * another model with its events detached, reattaching them and raising one change notification
 * afterwards.
 */
using Utility;
using FeatureGenerics.ViewModel;
namespace FeatureLineSwitch
{
    public sealed partial class LineSwitchViewModel : LineSwitchViewModelData
    {
        public LineSwitchViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
