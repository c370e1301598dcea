/*
 * Copies lumen limits and step size from device properties into the lumen selection model, then
 * runs the model's validation.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.ViewModel;
using FeatureLumenSelection;

internal static class LumenSelectionDeviceMapper
{
    internal static void ApplyDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        LumenSelectionViewModel lumenModel = model as LumenSelectionViewModel;
        if (lumenModel == null)
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

        // Properties that do not implement IPropertiesLumenSelection arrive as null and leave the
        // model untouched.
        ApplyDeviceProperties(properties as IPropertiesLumenSelection, lumenModel);
    }

    private static void ApplyDeviceProperties(IPropertiesLumenSelection properties, LumenSelectionViewModelData model)
    {
        IPropertiesLumenSelection status = properties;
        if (status == null)
            return;

        if (status.MaxLumen != null)
            model.LumenLevel.Max = status.MaxLumen.Value;
        if (status.MinLumen != null)
            model.LumenLevel.Min = status.MinLumen.Value;

        // A missing step size becomes 1. Min and Max keep their previous values when the device
        // omits them.
        model.StepSize = status.StepSize == null
            ? 1
            : status.StepSize.Value;

        // perform validations and corrections
        model.Validate();
    }
}
