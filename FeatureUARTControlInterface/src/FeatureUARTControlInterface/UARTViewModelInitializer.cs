using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureUARTControlInterface
{
    /// <summary>
    /// Takes the channel limits and the protocols the device offers into the UART view model.
    /// </summary>
    internal static class UARTViewModelInitializer
    {
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as UARTViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            var uartProperties = properties as IPropertiesUART;
            if (uartProperties == null)
                return;

            // Only values the device declares overwrite the model's defaults.
            if (uartProperties.UARTMaxNumberOfChannels != null)
                viewModel.MaxNumberOfChannels = uartProperties.UARTMaxNumberOfChannels.Value;
            if (uartProperties.UARTMinNumberOfChannels != null)
                viewModel.MinNumberOfChannels = uartProperties.UARTMinNumberOfChannels.Value;

            // 1 marks a protocol the device offers; the view lists only those.
            if (uartProperties.UniDirectionalModbus != null)
                viewModel.UniDirectionalModbus.Value = uartProperties.UniDirectionalModbus.Value;
            if (uartProperties.BidirectionalModbus != null)
                viewModel.BidirectionalModbus.Value = uartProperties.BidirectionalModbus.Value;
            if (uartProperties.DALIOverUART != null)
                viewModel.DALIOverUART.Value = uartProperties.DALIOverUART.Value;
        }
    }
}
