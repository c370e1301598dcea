/*
 * Applies a generic FeatureViewModel to occupancy/daylight data: the internal entry checks the
 * concrete type, then the private overload sets the script flag.
 */
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using System;

internal static class OccupancyDaylightViewModelUpdater
{
    internal static void UpdateFromViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        var ViewModelData = model as OccupancyDaylightViewModelData;

        // Any other model type throws InvalidCastException naming the feature id, rather than
        // being skipped.
        if (ViewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        UpdateFromViewModel(ViewModelData);
    }

    private static void UpdateFromViewModel(OccupancyDaylightViewModelData model)
    {
        // FeatureVersion 1 sets the flag true; 0 or below sets it false.
        model.HasScriptV2Values = model.FeatureVersion > 0;
    }
}
