/*
 * Fills a temperature-protection view model from device properties. The public entry checks the
 * model's type, then a private step sets the shutdown maximum, copies whichever device values are
 * present, and derives current values and limits from them. When no matching properties are given,
 * only the derived steps run, using the model's existing values.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDriverTemperatureProtection;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class DriverTemperatureProtectionInitializer
{
    /// <summary>
    ///     Must be a higher value than the max value for the ShutDown param
    /// </summary>
    private const byte NOTAVAILABLE = 0xFF;

    internal static void InitializeFromViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null) throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (!(model is DriverTemperatureProtectionViewModelData featureModel))
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

        // The `as` cast yields null when the properties do not implement the
        // temperature-protection interface, and SetDataFromProperties then copies nothing.
        InitializeViewModel(properties as IPropertiesDriverTemperatureProtection, featureModel);
    }

    private static void InitializeViewModel(IPropertiesDriverTemperatureProtection properties, DriverTemperatureProtectionViewModelData model)
    {
        model.ShutDown.Max = model.ShutDownDisabledValue;

        // Must run before the version block, because StartDim.Max and ShutDownMaxValue, which that
        // block reads, may be overwritten here.
        SetDataFromProperties(properties, model);

        if (model.FeatureVersion > 1)
        {
            // Reads ShutDownMaxValue before it can be replaced with NOTAVAILABLE below, so the
            // current value gets the device maximum rather than 0xFF.
            model.ShutDown.Value = model.ShutDownMaxValue;
            model.StopDim.Value = model.StopDimMaxValue;
            model.StartDim.Value = model.StartDim.Max;
        }

        model.StopDim.Max = model.HasStopDim ? model.StopDimMaxValue : model.StopDimDisabledValue;
        // When the shutdown maximum equals the disabled value, it becomes 0xFF; for example, a
        // maximum of 100 with a disabled value of 100 becomes 255.
        if (model.ShutDownMaxValue == model.ShutDownDisabledValue)
            model.ShutDownMaxValue = NOTAVAILABLE;

        model.StopDim.SetHasParameter(model.HasStopDim);
        model.ShutDown.SetHasParameter(model.HasShutdown);
    }

    private static void SetDataFromProperties(IPropertiesDriverTemperatureProtection properties, DriverTemperatureProtectionViewModelData model)
    {
        if (properties == null) return;

        if (properties.TMaxStart != null)
            model.TMaxStartValue = Convert.ToByte(properties.TMaxStart.Value);
        if (properties.TMaxStop != null)
            model.TMaxStopValue = Convert.ToByte(properties.TMaxStop.Value);
        if (properties.TMaxShutdown != null)
            model.TMaxShutdownValue = Convert.ToByte(properties.TMaxShutdown.Value);

        if (properties.HideEnable != null)
            model.HasEnabled = properties.HideEnable.Value == false;

        if (properties.DtlHideShutdown != null)
            model.HasShutdown = properties.DtlHideShutdown.Value == false;

        if (properties.DtlHideStopDim != null)
            model.HasStopDim = properties.DtlHideStopDim.Value == false;

        if (properties.MaxStartDim != null)
            model.StartDim.Max = Convert.ToByte(properties.MaxStartDim.Value);
        if (properties.MaxStopDim != null)
            model.StopDimMaxValue = Convert.ToByte(properties.MaxStopDim.Value);
        if (properties.MaxShutDown != null)
            model.ShutDownMaxValue = Convert.ToByte(properties.MaxShutDown.Value);

        if (properties.MinimumDimLevel != null)
            model.DimLevel.Min = Convert.ToByte(properties.MinimumDimLevel.Value);
    }
}
