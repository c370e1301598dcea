using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Copies the battery type and whether it is configurable, read from the device's feature
    /// description, into a self-contained emergency view model (written anew: no file holds it).
    /// </summary>
    internal static class FeatureInitializer
    {
        internal static void InitializeViewModel(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as SelfContainedEmergencyViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            var deviceProperties = properties as DeviceProperties;
            if (deviceProperties == null)
                return;

            // Only values the device declares overwrite the model's defaults.
            if (deviceProperties.SelfContainedEmergencyBatteryType != null)
                viewModel.BatteryTypeProperty = (byte)deviceProperties.SelfContainedEmergencyBatteryType.Value;
            if (deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable != null)
                viewModel.BatteryTypeConfigurableProperty = deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable.Value;
        }
    }
}
