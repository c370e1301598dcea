using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureTxPower
{
    /// <summary>
    /// Takes the transmit power limits the device declares into the view model.
    /// </summary>
    internal static class TxPowerViewModelInitializer
    {
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as TxPowerViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            var txPowerProperties = properties as IPropertiesTxPower;
            if (txPowerProperties == null)
                return;

            // Only limits the device declares overwrite the parameter's own.
            if (txPowerProperties.TxPowerMinimum != null)
                viewModel.TxPower.Min = txPowerProperties.TxPowerMinimum.Value;
            if (txPowerProperties.TxPowerMaximum != null)
                viewModel.TxPower.Max = txPowerProperties.TxPowerMaximum.Value;
        }
    }
}
