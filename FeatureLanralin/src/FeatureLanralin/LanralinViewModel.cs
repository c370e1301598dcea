/*
 * A concrete Lanralin view model that subscribes its events on construction. When copying from
 * another feature model, it transfers the base state plus the enabling mode, default mode and NTC
 * warning settings.
 */
using FeatureGenerics.ViewModel;

namespace FeatureLanralin
{
    public sealed class LanralinViewModel : LanralinViewModelData
    {
        public LanralinViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events stay detached for the whole copy and are reattached at the end, so the
            // assignments below run without the subscriptions.
            UnsubscribeEvents();

            base.Copy(model);

            LanralinViewModelData briretecLanraLinModel = model as LanralinViewModelData;
            // Only LanralinViewModelData sources are accepted, after the base copy has already run.
            if (briretecLanraLinModel == null) { throw new System.ArgumentException("Argument model should be of type AboLanraLinViewModel, but it's actual type is: " + model.GetType().ToString()); }
            EnablingMode = briretecLanraLinModel.EnablingMode;
            DefaultMode = briretecLanraLinModel.DefaultMode;
            ShowNtcOnLedSetWarning = briretecLanraLinModel.ShowNtcOnLedSetWarning;

            SubscribeEvents();
            // A single change notification is raised once all fields are copied.
            InvokeViewModelChanged(true);
        }
    }
}
