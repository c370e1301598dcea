using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureStepDimming
{
    /// <summary>
    /// Copies the step dimming limits and enable flag read from the device's feature description
    /// into a step dimming view model.
    /// </summary>
    internal static class FeatureInitializer
    {
        internal static void InitializeViewModel(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as StepDimmingViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            var deviceProperties = properties as DeviceProperties;
            if (deviceProperties == null)
                return;

            // Only values the device declares overwrite the model's defaults.
            if (deviceProperties.StepDimmingHasEnabled != null)
                viewModel.HasEnabled = deviceProperties.StepDimmingHasEnabled.Value;

            SetRange(viewModel.BiLevelActiveDimLevel, deviceProperties.BiMinDimLevel, deviceProperties.BiMaxDimLevel);
            SetRange(viewModel.TriLevelLine1ActiveDimLevel, deviceProperties.TriLine1MinDimLevel, deviceProperties.TriLine1MaxDimLevel);
            SetRange(viewModel.TriLevelLine2ActiveDimLevel, deviceProperties.TriLine2MinDimLevel, deviceProperties.TriLine2MaxDimLevel);
        }

        private static void SetRange(Parameter<byte> parameter, int? min, int? max)
        {
            if (min != null)
                parameter.Min = (byte)min.Value;
            if (max != null)
                parameter.Max = (byte)max.Value;
        }
    }
}
