/*
 * Applies device-reported state onto a touch-and-dim view model. ValidateAndApply checks the
 * model's type and passes it to Validate, which sets capability flags by FeatureVersion. For
 * version 3 or later, when device properties are present, Validate also copies the enabled state,
 * the tunable-white state and the power-on colour temperature from the device into the model.
 */
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureTouchAndDim;
using System;

internal static class TouchAndDimSynchronizer
{
    /// <summary>
    /// A null model throws ArgumentException, and any model that is not a TouchAndDimViewModelData
    /// throws InvalidCastException naming its FeatureId.
    /// </summary>
    internal static void ValidateAndApply(IDeviceProperties properties, FeatureViewModel model)
    {
        if (null == model)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else if (model is TouchAndDimViewModelData)
        {
            Validate(properties, (TouchAndDimViewModelData)model);
            return;
        }

        throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
    }

    private static void Validate(IDeviceProperties properties, TouchAndDimViewModelData model)
    {
        // HasIgnoreToggleLimits
        if (model.FeatureVersion >= 2)
        {
            model.HasIgnoreToggleLimits = true;
        }

        // Traced by version: 1 sets HasEnabled to false and reads nothing from the device; 2 also
        // sets HasIgnoreToggleLimits; 3 or more leaves HasEnabled unchanged and reads the device.
        if (model.FeatureVersion < 3)
        {
            model.HasEnabled = false;
        }

        if (properties != null && model.FeatureVersion >= 3)
        {
            DeviceLayerInterface.FeatureProperties.IPropertiesTouchAndDim propertiesTouchAndDim;
            // The direct cast throws InvalidCastException if properties does not implement
            // IPropertiesTouchAndDim.
            propertiesTouchAndDim = (DeviceLayerInterface.FeatureProperties.IPropertiesTouchAndDim)properties;
            bool? featureEnabled = propertiesTouchAndDim.TouchDimEnabled;
            // If the device reports no value, FeatureEnabled keeps its current value.
            if (featureEnabled.HasValue)
            {
                model.FeatureEnabled = propertiesTouchAndDim.TouchDimEnabled.Value;
            }

            Validate(properties as DeviceLayerInterface.FeatureProperties.IPropertiesTunableWhite, model);
        }
    }

    private static void Validate(DeviceLayerInterface.FeatureProperties.IPropertiesTunableWhite properties, TouchAndDimViewModelData viewModel)
    {
        bool? hasTWEnabled = properties.TouchDimTWEnabled;
        // When the device reports no value, the tunable-white option is switched off entirely:
        // HasTWEnabled and the parameter both become false.
        switch (hasTWEnabled.HasValue)
        {
            case true:
                viewModel.HasTWEnabled = true;
                viewModel.TouchAndDimTWEnabled.Value = (bool)properties.TouchDimTWEnabled;
                break;
            case false:
                viewModel.HasTWEnabled = false;
                viewModel.TouchAndDimTWEnabled.Value = false;
                break;
        }

        ushort? cct = properties.PowerOnTc;
        // The ushort widens to int on assignment; without a reported value, PowerOnCCT keeps its
        // current value, such as the constructor default.
        if (cct.HasValue)
        {
            viewModel.PowerOnCCT.Value = properties.PowerOnTc.Value;
        }
    }
}
