/*
 * Fills an NtcOnLedSetViewModelData from device properties. The internal entry point rejects a
 * null or wrongly typed model, then hands the properties on as IPropertiesNtcOnLedSet; properties
 * of any other type load nothing. Each optional device value is copied only when present. The
 * start and stop dim resistance limits come from the device when both bounds are given, otherwise
 * from the built-in 2500 to 50000 range.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.NtcOnLedSet;

internal static class NtcOnLedSetLoader
{
    private const int MIN_RESISTOR_VALUE = 2500;
    private const int MAX_RESISTOR_VALUE = 50000;

    internal static void LoadModelFromProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        NtcOnLedSetViewModelData vm = model as NtcOnLedSetViewModelData;
        if (vm == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The as cast gives null when the properties lack this interface, and the private overload
        // then returns with the model unchanged.
        LoadModelFromProperties(properties as IPropertiesNtcOnLedSet, vm);
    }

    private static void LoadModelFromProperties(
        IPropertiesNtcOnLedSet properties, NtcOnLedSetViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        if (properties.ShutdownTemperatureFenraraConfigurable != null)
        {
            model.HasTurnOffPoint.Value = properties.ShutdownTemperatureFenraraConfigurable.Value;
        }

        if (properties.DimStartStopDelta != null)
        {
            model.MinValueDistance.Value = properties.DimStartStopDelta.Value;
        }

        if (properties.ShowLanralinWarningOnNtcOnLedSetTab != null)
        {
            model.ShowLanralinWarning = properties.ShowLanralinWarningOnNtcOnLedSetTab.Value;
        }

        // Both bounds are needed; with only one present, start and stop both fall back to the
        // defaults. Start dim is placed at the top of the range and stop dim at the bottom, for
        // example 50000 and 2500 with the defaults.
        if (properties.LedSetMinResistorValue != null && properties.LedSetMaxResistorValue != null)
        {
            model.Schedule.RStartDim.Min = properties.LedSetMinResistorValue.Value;
            model.Schedule.RStopDim.Min = properties.LedSetMinResistorValue.Value;

            model.Schedule.RStartDim.Max = properties.LedSetMaxResistorValue.Value;
            model.Schedule.RStopDim.Max = properties.LedSetMaxResistorValue.Value;

            model.Schedule.RStartDim.Value = properties.LedSetMaxResistorValue.Value;
            model.Schedule.RStopDim.Value = properties.LedSetMinResistorValue.Value;
        }
        else
        {
            // type specific default ranges
            model.Schedule.RStartDim.Min = MIN_RESISTOR_VALUE;
            model.Schedule.RStopDim.Min = MIN_RESISTOR_VALUE;

            model.Schedule.RStartDim.Max = MAX_RESISTOR_VALUE;
            model.Schedule.RStopDim.Max = MAX_RESISTOR_VALUE;

            model.Schedule.RStartDim.Value = MAX_RESISTOR_VALUE;
            model.Schedule.RStopDim.Value = MIN_RESISTOR_VALUE;
        }
    }
}
