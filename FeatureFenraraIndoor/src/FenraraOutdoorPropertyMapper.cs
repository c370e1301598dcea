using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.Outdoor;

/// <summary>
/// Static class that copies the FENRARA Outdoor device properties into the ViewModel.
/// </summary>
internal static class FenraraOutdoorPropertyMapper
{
    /// <summary>
    /// Throws when model is null or is not an FENRARAOutdoorViewModelData; properties of another type
    /// are ignored without error.
    /// </summary>
    internal static void MapOutdoorProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var converted = model as FENRARAOutdoorViewModelData;
        if (converted == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        
        // The cast yields null when properties do not implement IPropertiesFenraraOutdoor, and the
        // overload then returns early.
        MapOutdoorProperties(properties as IPropertiesFenraraOutdoor, converted);
    }

    private static void MapOutdoorProperties(IPropertiesFenraraOutdoor properties, FENRARAOutdoorViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        // Each nullable property is copied only when it has a value, so an unset property leaves
        // the model's current value unchanged.
        if (properties.HasLedLightEngines.HasValue)
        {
            model.HasFENRARAExtend = properties.HasLedLightEngines.Value;
        }
        if (properties.FenraraEnabled.HasValue)
        {
            model.FeatureEnabled = properties.FenraraEnabled.Value;
        }
    }
}
