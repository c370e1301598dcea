/*
 * Live DiiA luminaire maintenance view model that subscribes to events from construction on. Copy
 * releases those subscriptions while the base copy overwrites its state, then restores them and
 * raises a change notification.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDiagnostics.DiiA
{
    public sealed class DiiADiagnosticsLuminaireMaintenanceViewModel : DiiADiagnosticsLuminaireMaintenanceViewModelData
    {
        public DiiADiagnosticsLuminaireMaintenanceViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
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
