/*
 * Brings a Dynadimmer view model in line with a device. The public entry point checks the model's
 * presence and type, applies fixed rules, then applies the optional device properties and rebuilds
 * the default schedule. The properties step runs after the rules, so any property that is present
 * overrides the flag the rules just set. The schedule is built last, so its scenes use the final
 * TwBasedType, HasExtendedFadeTime, ClipToMinDimLevel and MinDimLevel. Properties that are not
 * IPropertiesDynadimmer become null, and only the property copy is skipped.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Class that applies the device properties to the model
/// </summary>
internal static class DynadimmerSync
{
    /// <summary>
    /// Applies the device properties to the viewModel
    /// </summary>
    /// <param name="properties">Properties of the device</param>
    /// <param name="model">The model to be updated</param>
    internal static void ApplyDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model raises ArgumentException, while a model of another type raises
        // InvalidCastException naming its FeatureId.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DynadimmerViewModelData worldViewModel = model as DynadimmerViewModelData;
        if (worldViewModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // Rules must run before the properties so that a device value, when present, wins over the
        // rule's value.
        ApplyModelRules(worldViewModel);
        ApplyDeviceProperties(properties as IPropertiesDynadimmer, worldViewModel);
    }

    /// <summary>
    /// Applies the fixed settings of the model
    /// </summary>
    /// <param name="model">The model to be updated</param>
    private static void ApplyModelRules(DynadimmerViewModelData model)
    {
        // HasOverride is forced only for models whose FeatureVersion reaches this threshold;
        // models below it keep their current value.
        if (model.FeatureVersion >= ChangeFlags.vc(2))
        {
            model.HasOverride = ChangeFlags.vc(0) != 0;
        }

        model.HasFadeTime = ChangeFlags.vc(0) != 0;

        // This test reads TwBasedType as it stands before the device properties below are applied.
        if ((int)model.TwBasedType == ChangeFlags.vc(0))
        {
            model.HasCctPower = ChangeFlags.vc(0) != 0;
        }

        model.FillStartOfGraph = ChangeFlags.vc(0) != 0;
    }

    /// <summary>
    /// Applies the properties to the model
    /// </summary>
    /// <param name="properties">Properties of the device</param>
    /// <param name="model">The model to be updated</param>
    private static void ApplyDeviceProperties(IPropertiesDynadimmer properties, DynadimmerViewModelData model)
    {
        // Settings without a value are skipped, leaving the rule's value or the earlier value in
        // place.
        if (properties != null)
        {
            // In old versions, the switch for the optional parameters were absent in the CFG.xml
            if (properties.ShowFadeTime != null)
            {
                model.HasFadeTime = properties.ShowFadeTime.Value;
            }

            if (properties.ShowExtendedFadetime != null)
            {
                model.HasExtendedFadeTime = properties.ShowExtendedFadetime.Value;
            }

            if (properties.ShowTwBased != null)
            {
                model.TwBasedType = properties.ShowTwBased.Value;
            }

            if (properties.ShowTimeBased != null)
            {
                model.TimeBasedType = properties.ShowTimeBased.Value;
            }

            if (properties.ShowOverride != null)
            {
                model.HasOverride = properties.ShowOverride.Value;
            }

            if (properties.DynadimMaxNumberOfScenes != null)
            {
                model.MaxNumberOfScenes = properties.DynadimMaxNumberOfScenes.Value;
            }

            if (properties.MinimumDimLevel != null)
            {
                model.MinDimLevel.Value = properties.MinimumDimLevel.Value;
            }

            if (properties.ClipToMinDimLevel != null)
            {
                model.ClipToMinDimLevel = properties.ClipToMinDimLevel.Value;
            }
        }

        // reset the default schedule
        model.Schedule.Parameters.Clear();
        // Each scene is created from the model's TwBasedType and HasExtendedFadeTime, which the
        // block above may just have changed.
        DynadimScene dynadimScene = new DynadimScene(model.TwBasedType, model.HasExtendedFadeTime);
        dynadimScene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(2), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1));
        // With ClipToMinDimLevel set, the first scene starts at the device's minimum; otherwise it
        // uses the fixed level. For example, ClipToMinDimLevel true and MinDimLevel 10 gives
        // DimLevel 10.
        dynadimScene.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : ChangeFlags.vc(0);
        dynadimScene.FadeTime.Value = ChangeFlags.vc(91);

        // CctPower is set to -1 only for the TwBasedType value tested here, the same one
        // ApplyModelRules checks for HasCctPower; other types keep the CctPower the scene was
        // constructed with.
        if ((int)model.TwBasedType == ChangeFlags.vc(0))
        {
            dynadimScene.CctPower.Value = -1;
        }

        model.Schedule.Parameters.Add(dynadimScene);

        // The second scene differs from the first in its hour component and in its dim level,
        // which is always fixed. The schedule therefore ends with exactly these two scenes, in
        // this order.
        dynadimScene = new DynadimScene(model.TwBasedType, model.HasExtendedFadeTime);
        dynadimScene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(2), ChangeFlags.vc(13), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1));
        dynadimScene.DimLevel.Value = ChangeFlags.vc(86);
        dynadimScene.FadeTime.Value = ChangeFlags.vc(91);

        if ((int)model.TwBasedType == ChangeFlags.vc(0))
        {
            dynadimScene.CctPower.Value = -1;
        }

        model.Schedule.Parameters.Add(dynadimScene);
    }
}
