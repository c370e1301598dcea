/*
 * Checks that a feature view model is a driver addressing model and fills its personality settings
 * from device properties. The public method rejects a null model or a model of the wrong type. The
 * private overload enables personality only when the model's feature version is above one,
 * defaulting the count to one and using the device value when present.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDriverAddressing;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

internal static class DriverAddressingSettingsCopier
{
    private const byte DEFAULT_NR_OF_DMX_PERSONALITIES = 1;

    internal static void ValidateAndCopySettings(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else if (!(model is DriverAddressingViewModel))
        {
            throw new InvalidCastException(string.Format(
                FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The as cast of properties yields null when the object lacks IPropertiesDriverAddressing,
        // and the overload tolerates this through its null-conditional check.
        DriverAddressingSettingsCopier.ValidateAndCopySettings(properties as IPropertiesDriverAddressing, model as DriverAddressingViewModel);
    }

    private static void ValidateAndCopySettings(IPropertiesDriverAddressing properties, DriverAddressingViewModel model)
    {
        // The constant also serves as a version threshold: versions 0 and 1 return with
        // HasPersonality and the count untouched, while version 2 continues.
        if (model.FeatureVersion <= DEFAULT_NR_OF_DMX_PERSONALITIES)
        {
            return;
        }

        model.HasPersonality = true;
        model.NrOfDmxPersonalities = DEFAULT_NR_OF_DMX_PERSONALITIES;

        // When properties is null or has no count, the default of one stays in place.
        if (properties?.NrOfDmxPersonalities != null)
        {
            model.NrOfDmxPersonalities = properties.NrOfDmxPersonalities.Value;
        }
    }
}
