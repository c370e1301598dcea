/*
 * Copies the line switch values a device reports onto a line switch view model. The public entry
 * checks that the model is non-null and of the right type, then narrows the device properties to
 * IPropertiesLineSwitch. The private overload writes each nullable device value only when it has a
 * value, so values the device does not report keep what the model held.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureLineSwitch;

internal static class LineSwitchPropertyMapper
{
    internal static void MapFromDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        var viewModel = model as LineSwitchViewModelData;

        if (viewModel == null)
        {
            // A model of another feature type is reported with an InvalidCastException that names
            // its FeatureId.
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        // If the properties do not implement IPropertiesLineSwitch, the cast gives null, and only
        // the version-based reset below takes effect.
        MapFromDeviceProperties(properties as IPropertiesLineSwitch, viewModel);
    }
    private static void MapFromDeviceProperties(IPropertiesLineSwitch properties, LineSwitchViewModelData model)
    {
        var modelVersionOld = model.FeatureVersion;
        // This reset runs before the null check. For a model at version 1 whose device omits the
        // fade option, HasFadeValues ends up false, while a version 0 model keeps its previous
        // value.
        if (modelVersionOld > 0)
        {
            model.HasFadeValues = false;
        }
        if (properties == null) return;
        bool? hasEnabled = properties.LineSwitchHasEnabled;
        if (hasEnabled.HasValue)
        {
            model.HasEnabled = hasEnabled.Value;
        }

        var highVoltageMaxLevel = properties.LineSwitchNote1HighVoltageMaxValue;
        if (highVoltageMaxLevel.HasValue)
        {
            model.Note1HighVoltageMaxValue = highVoltageMaxLevel.Value;
        }

        bool? showNote2 = properties.LineSwitchShowNote2;
        if (showNote2.HasValue)
        {
            model.ShowNote2 = showNote2.Value;
        }
        bool? showFadeWords = properties.LineSwitchShowFadeOptions;
        if (showFadeWords.HasValue)
        {
            model.HasFadeValues = showFadeWords.Value;
        }
        // For version 1 and later, a second level counts as present only if the device reports it.
        // It is otherwise cleared to false.
        if (model.FeatureVersion >= 1)
        {
            model.HasSecondEnabled = false;
            if (properties.LineSwitchHasLevelTwo.HasValue)
            {
                model.HasSecondEnabled = properties.LineSwitchHasLevelTwo.Value;
            }
        }
    }
}
