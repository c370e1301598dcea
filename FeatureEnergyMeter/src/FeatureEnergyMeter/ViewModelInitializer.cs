using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// Initializes the energy meter view model from the device (written from its caller, the plug-in,
    /// after the other parts' ViewModelInitializer): no device properties of the energy meter exist, so
    /// only the view model's type is checked.
    /// </summary>
    internal static class ViewModelInitializer
    {
        internal static void Parse(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            if (!(model is EnergyMeterViewModelData))
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }
        }
    }
}
