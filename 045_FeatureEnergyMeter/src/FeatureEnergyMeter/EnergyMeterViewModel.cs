using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// The energy meter view model the plug-in hands out; the energy meter form lists its
    /// readings through IEnergyMeterValues.
    /// </summary>
    public sealed class EnergyMeterViewModel : EnergyMeterViewModelData, IEnergyMeterValues
    {
        public EnergyMeterViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while the base copies; the base raises one ViewModelChanged.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();
        }
    }
}
