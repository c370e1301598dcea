using System;
using System.Linq;
using DeviceLayerInterface;
using FeatureCorridor;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;

/// <summary>
/// Binds corridor device properties into a CorridorViewModel. A null property value leaves the
/// model's existing value untouched.
/// </summary>
internal static class CorridorSettingsBinder
{
    /// <summary>
    /// Copies the corridor settings held in a set of device properties into the view model.
    /// </summary>
    /// <param name="properties">The properties from which the settings are read.</param>
    /// <param name="model">The view model being populated.</param>
    internal static void SyncEnabledToModel(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model is rejected before the type check, because the type-mismatch message reads
        // model.FeatureId.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        //check view model type is correct
        CorridorViewModel viewModel = model as CorridorViewModel;
        if (viewModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        //Set the feature enabled bool if the corridor enabled isn't null
        IPropertiesCorridor corridorProperties = (IPropertiesCorridor)properties;
        if (corridorProperties != null)
        {
            // Only a non-null CorridorEnabled overwrites FeatureEnabled, so missing data keeps the
            // model's current flag.
            if (corridorProperties.CorridorEnabled != null)
            {
                model.FeatureEnabled = corridorProperties.CorridorEnabled.Value;
            }
        }

        //copy the fade delay time
        SyncFadeDelayToModel(properties as IPropertiesCorridor, viewModel);
    }

    /// <summary>
    /// Copies the fade delay time held in a set of corridor properties into the view model.
    /// </summary>
    /// <param name="properties">The properties from which the fade delay time is read.</param>
    /// <param name="model">The view model being populated.</param>
    private static void SyncFadeDelayToModel(IPropertiesCorridor properties, CorridorViewModelData model)
    {
        //Work out if the fade delay time exists in this feature version
        model.HasFadeDelayTime = model.FeatureVersion >= ValueProvider.oa(0);
        if (properties != null)
        {
            // The fade delay is copied only when the device holds a value; otherwise FadeDelayTime
            // keeps its current value.
            if (properties.CorridorTimeFadeDelay != null)
            {
                model.FadeDelayTime.Value = properties.CorridorTimeFadeDelay.Value;
            }
        }
    }
}
