/*
 * Fills a fade time view model from device properties. The public method rejects a null or wrongly
 * typed model. The private overload applies whatever limits and unit the device reports, and the
 * value is then set from the unit.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureStartFadeUpTime;
using System;

/// <summary>
/// Class to check updates from device properties and update the viewModel accordingly
/// </summary>
internal static class StartFadeUpTimeUpdater
{
    /// <summary>
    /// Updates viewModel from the device properties.
    /// </summary>
    internal static void UpdateViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (!(model is AdjustableStartupTimeViewModelData))
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

        AdjustableStartupTimeViewModelData castedModel = model as AdjustableStartupTimeViewModelData;
        // A properties object that does not implement IPropertiesStartFadeUpTime becomes null
        // here, so only HasEnabled is cleared.
        UpdateViewModel(properties as IPropertiesStartFadeUpTime, castedModel);

        // Runs after the overload, so it sees the reported unit: unit 0 gives 1000, and any other
        // unit gives 0.
        castedModel.AstValue.Value = castedModel.AstUnit == 0 ? 1000 : 0;
    }

    private static void UpdateViewModel(IPropertiesStartFadeUpTime properties, AdjustableStartupTimeViewModelData model)
    {
        model.HasEnabled = false;

        if (properties == null)
            return;

        // Each limit is applied only when the device reports it; otherwise the earlier value
        // stays.
        if (properties.MinimumAstValue != null)
            model.AstValue.Min = (int)properties.MinimumAstValue;
        if (properties.MaximumAstValue != null)
            model.AstValue.Max = (int)properties.MaximumAstValue;

        if (properties.AstUnit != null)
            model.AstUnit = (ushort)properties.AstUnit;
    }
}
