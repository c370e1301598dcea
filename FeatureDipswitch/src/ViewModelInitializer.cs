using System;
using DeviceLayerInterface;
using FeatureDipswitch;
using FeatureGenerics.ViewModel;

internal static class ViewModelInitializer
{
    /// <summary>
    /// Copies the device's settings count, LANRALIN current limits and default currents into the
    /// view model. Rejects a null or wrongly typed model; values the device does not report (null)
    /// leave the model's value unchanged.
    /// </summary>
    internal static void setupDipswitch(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DipswitchViewModelData viewModelData = model as DipswitchViewModelData;

        if (viewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        if (properties == null)
        {
            return;
        }

        viewModelData.LanralinMinCurrent = properties.LanralinMinCurrent ?? viewModelData.LanralinMinCurrent;
        viewModelData.LanralinMaxCurrent = properties.LanralinMaxCurrent ?? viewModelData.LanralinMaxCurrent;

        // The settings count and the default currents are listed only on DeviceProperties.
        DeviceProperties deviceProperties = properties as DeviceProperties;
        if (deviceProperties == null)
        {
            return;
        }

        viewModelData.NrOfProgDipswitchSettings = deviceProperties.NrOfProgDipswitchSettings ?? viewModelData.NrOfProgDipswitchSettings;
        viewModelData.DefaultCurrentSetting0 = deviceProperties.DefaultCurrentSetting0 ?? viewModelData.DefaultCurrentSetting0;
        viewModelData.DefaultCurrentSetting1 = deviceProperties.DefaultCurrentSetting1 ?? viewModelData.DefaultCurrentSetting1;
        viewModelData.DefaultCurrentSetting2 = deviceProperties.DefaultCurrentSetting2 ?? viewModelData.DefaultCurrentSetting2;
        viewModelData.DefaultCurrentSetting3 = deviceProperties.DefaultCurrentSetting3 ?? viewModelData.DefaultCurrentSetting3;
        viewModelData.DefaultCurrentSetting4 = deviceProperties.DefaultCurrentSetting4 ?? viewModelData.DefaultCurrentSetting4;
        viewModelData.DefaultCurrentSetting5 = deviceProperties.DefaultCurrentSetting5 ?? viewModelData.DefaultCurrentSetting5;
        viewModelData.DefaultCurrentSetting6 = deviceProperties.DefaultCurrentSetting6 ?? viewModelData.DefaultCurrentSetting6;
        viewModelData.DefaultCurrentSetting7 = deviceProperties.DefaultCurrentSetting7 ?? viewModelData.DefaultCurrentSetting7;
        viewModelData.DefaultCurrentSetting8 = deviceProperties.DefaultCurrentSetting8 ?? viewModelData.DefaultCurrentSetting8;
        viewModelData.DefaultCurrentSetting9 = deviceProperties.DefaultCurrentSetting9 ?? viewModelData.DefaultCurrentSetting9;
        viewModelData.DefaultCurrentSetting10 = deviceProperties.DefaultCurrentSetting10 ?? viewModelData.DefaultCurrentSetting10;
        viewModelData.DefaultCurrentSetting11 = deviceProperties.DefaultCurrentSetting11 ?? viewModelData.DefaultCurrentSetting11;
        viewModelData.DefaultCurrentSetting12 = deviceProperties.DefaultCurrentSetting12 ?? viewModelData.DefaultCurrentSetting12;
        viewModelData.DefaultCurrentSetting13 = deviceProperties.DefaultCurrentSetting13 ?? viewModelData.DefaultCurrentSetting13;
        viewModelData.DefaultCurrentSetting14 = deviceProperties.DefaultCurrentSetting14 ?? viewModelData.DefaultCurrentSetting14;
        viewModelData.DefaultCurrentSetting15 = deviceProperties.DefaultCurrentSetting15 ?? viewModelData.DefaultCurrentSetting15;
    }
}
