using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDali102DC;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// This class applies the device properties to the FeatureData classes (like Dali102DCViewModelData)
/// </summary>
static class ViewModelSynchronizer
{
    /// <summary>
    /// Checks the model first, so a wrong view model type fails even when properties is null.
    /// </summary>
    internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        Dali102DCViewModelData dali102Model = model as Dali102DCViewModelData;
        if (dali102Model == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The as-cast gives null for properties that are not IPropertiesDali102. The private
        // overload then returns without changes.
        ApplyProperties(properties as IPropertiesDali102, dali102Model);
    }

    /// <summary>
    /// This method initializes everything for the DALI 2.0 Device Control ViewModel
    /// </summary>
    private static void ApplyProperties(IPropertiesDali102 properties, Dali102DCViewModelData model)
    {
        // Defensive programming from trying to save mal-formed view models
        if (properties == null)
        {
            return;
        }

        // Initialize the Minimum PWM
        if (properties.MinimumDimLevel != null)
        {
            model.MinLevel.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
            // Caps the minimum range at the current maximum value, so the minimum cannot be set
            // above the maximum.
            model.MinLevel.Max = model.MaxLevel.Value;
            model.MinLevel.Value = (byte)properties.MinimumDimLevel.Value;
            model.MaxLevel.Min = model.MinLevel.Value;
            model.MinLevel_2.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
            model.MinLevel_2.Max = model.MaxLevel_2.Value;
            model.MinLevel_2.Value = (byte)properties.MinimumDimLevel.Value;
            model.MaxLevel_2.Min = model.MinLevel_2.Value;
        }
        else
        {
            // These decide which ranges will be for which settings
            model.MinLevel.Max = model.MaxLevel.Value;
            // Each pair is linked both ways: the max range starts at the current min, and the min
            // range ends at the current max. A value set outside these bounds would invert the
            // pair.
            model.MaxLevel.Min = model.MinLevel.Value;
            model.MinLevel_2.Max = model.MaxLevel_2.Value;
            model.MaxLevel_2.Min = model.MinLevel_2.Value;
        }
    }
}
