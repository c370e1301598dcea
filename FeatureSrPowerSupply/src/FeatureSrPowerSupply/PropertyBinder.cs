using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureSrPowerSupply
{
    /// <summary>
    /// Copies which options the device has and their values, read from the device's feature
    /// description, into an SR power supply view model (written anew: no file holds it).
    /// </summary>
    internal static class PropertyBinder
    {
        internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as SrPowerSupplyViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            var deviceProperties = properties as DeviceProperties;
            if (deviceProperties == null)
                return;

            // Only values the device declares overwrite the model's defaults.
            viewModel.HasCurrentSelect = deviceProperties.HasSrPsuCurrentSelect ?? viewModel.HasCurrentSelect;
            viewModel.HasAutoDisable = deviceProperties.HasSrPsuAutoDisable ?? viewModel.HasAutoDisable;
            viewModel.HasHeartBeat = deviceProperties.HasSrPsuHeartBeat ?? viewModel.HasHeartBeat;
            viewModel.HasLastGasp = deviceProperties.HasSrPsuLastGasp ?? viewModel.HasLastGasp;
            viewModel.FeatureEnabled = deviceProperties.SrPsuEnabled ?? viewModel.FeatureEnabled;
            viewModel.CurrentSelect.Value = deviceProperties.SrPsuCurrentSelect ?? viewModel.CurrentSelect.Value;
            viewModel.AutoDisable.Value = deviceProperties.SrPsuAutoDisable ?? viewModel.AutoDisable.Value;
            viewModel.HeartBeat.Value = deviceProperties.SrPsuHBEnable ?? viewModel.HeartBeat.Value;
            viewModel.LastGasp.Value = deviceProperties.SrPsuLastGaspEnable ?? viewModel.LastGasp.Value;
        }
    }
}
