using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureClo;
using FeatureGenerics.ViewModel;
using System;

/// <summary>
/// View model data extensions for the CLO Feature.
/// </summary>
internal static partial class ViewModelInitializer
{
    /// <summary>
    /// Pupulate the model
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The model.</param>
    /// <exception cref="System.ArgumentException">Validator_ViewModelIsNull</exception>
    /// <exception cref="System.InvalidCastException">Validator_ViewModelTypeIncorrect</exception>
    internal static void Populate(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        CLOViewModelData cVModel = model as CLOViewModelData;
        if (cVModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        Populate(properties as IPropertiesClo, cVModel);
    }

    /// <summary>
    /// Populates the specified properties.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="model">The model.</param>
    /// <exception cref="System.InvalidOperationException"></exception>
    private static void Populate(IPropertiesClo properties, CLOViewModelData model)
    {
        // Properties of a different type arrive here as null and leave the model untouched.
        if (properties == null)
            return;

        if (properties.BurninHoursClipInterval.HasValue)
        {
            // The clip interval becomes the step used to build schedules; a missing value keeps
            // the configured default.
            model.StepValue = (int)properties.BurninHoursClipInterval;

            // Zero is rejected because every schedule step is built from this value.
            if (model.StepValue == 0)
            {
                throw new InvalidOperationException("Nothing is working if stepValue is 0! Find the device setting! Lowest value should be 10 by spec!");
            }

        }

        // A missing maximum power level keeps the configured dim limit.
        if (properties.MaxPowerLevel.HasValue)
        {
            model.MaxDimLevel = (int)properties.MaxPowerLevel;
        }

        // Runs last so the generic feature properties are applied after the schedule limits.
        PopulateIPropertiesFeature(properties, model);
    }
}
