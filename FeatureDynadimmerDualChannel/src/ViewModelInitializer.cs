/*
 * Prepares a dual-channel dynadimmer view model for editing. It checks the model's type, switches
 * on default display flags, lets each device property that is set overwrite those defaults, and
 * then rebuilds both channel schedules with two starting scenes each. The order matters: defaults
 * are written before the device values that replace them, and the scenes read HasExtendedFadeTime,
 * MinDimLevel and ClipToMinDimLevel only after the properties have set them.
 */
#region Using Directives

using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

#endregion

static class ViewModelInitializer
{
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model is reported as an argument error, and a model of the wrong type as an
        // invalid cast that names its FeatureId.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else
        {
            //Make sure it's the correct ViewModel type
            DynadimmerDualChannelViewModelData dynadimmerViewModel = model as DynadimmerDualChannelViewModelData;
            if (dynadimmerViewModel == null)
            {
                throw new InvalidCastException(
                    String.Format(
                        FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            //Validate the dynadimmer specific parts of the ViewModel
            Initialize(dynadimmerViewModel);

            //Apply the device specific properties
            Initialize(properties as IPropertiesDynadimmerDualChannel, dynadimmerViewModel);
        }
    }

    private static void Initialize(DynadimmerDualChannelViewModelData model)
    {
        // Override is shown by default only for models that have an enable option; ShowOverride
        // can still change it.
        if (model.HasEnabled)
        {
            model.HasOverride = true;
        }

        model.HasFadeTime = true;

        model.FillStartOfGraph = true;
    }

    private static void Initialize(IPropertiesDynadimmerDualChannel properties, DynadimmerDualChannelViewModelData model)
    {
        if (properties != null)
        {
            // Each nullable property is applied only when the device defines it; an unset one
            // keeps the default or the model's current value.
            if (properties.ShowFadeTime != null)
            {
                //Display fade time?
                bool sft = properties.ShowFadeTime.Value;
                model.HasFadeTime = sft;
            }

            if (properties.ShowExtendedFadetime != null) // For Extended FadeTime
            {
                model.HasExtendedFadeTime = properties.ShowExtendedFadetime.Value;
            }

            if (properties.ShowTimeBased != null) // For Time Based
            {
                model.TimeBasedType = properties.ShowTimeBased.Value;
            }

            if (properties.ShowOverride != null) // For Override
            {
                model.HasOverride = properties.ShowOverride.Value;
            }

            if (properties.MCDynadimNrOfScenes != null) // For Number of scene
            {
                model.MaxNumberOfScenes = properties.MCDynadimNrOfScenes.Value;
            }
            if (properties.MinimumDimLevel != null) // For min dim level
            {
                model.MinDimLevel.Value = properties.MinimumDimLevel.Value;
            }
            if (properties.ClipToMinDimLevel != null) // For clip to min dim level
            {
                model.ClipToMinDimLevel = properties.ClipToMinDimLevel.Value;
            }
        }

        // Both schedules are cleared and refilled, so scenes already on the model are discarded on
        // every initialization.
        model.Schedule.Parameters.Clear();
        // Scenes take the extended fade time flag as set above, so the device value must already
        // be applied.
        DynadimmerDualChannelScene rgb = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        rgb.Time.Value = new DateTime(2000, 1, 1, 0, 18, 0);
        // Night scene at 00:18: with clipping on and a device minimum of 25, its level is 25;
        // otherwise it is 18.
        rgb.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : 18;
        rgb.FadeTime.Value = 7;

        DynadimmerDualChannelScene rgb1 = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        rgb1.Time.Value = new DateTime(2000, 1, 1, 7, 18, 0);
        rgb1.FadeTime.Value = 7;
        // Morning scene at 07:18 raises the level to 84 with the same fade time of 7.
        rgb1.DimLevel.Value = 84;
        model.Schedule.Parameters.Add(rgb);
        model.Schedule.Parameters.Add(rgb1);


        // The second channel gets the same two scenes as the first, built as separate objects.
        model.ScheduleTwo.Parameters.Clear();
        DynadimmerDualChannelScene rgb3 = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        rgb3.Time.Value = new DateTime(2000, 1, 1, 0, 18, 0);
        rgb3.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : 18;
        rgb3.FadeTime.Value = 7;
        model.ScheduleTwo.Parameters.Add(rgb3);

        DynadimmerDualChannelScene rgb4 = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        rgb4.Time.Value = new DateTime(2000, 1, 1, 7, 18, 0);
        rgb4.FadeTime.Value = 7;
        rgb4.DimLevel.Value = 84;
        model.ScheduleTwo.Parameters.Add(rgb4);
    }
}
