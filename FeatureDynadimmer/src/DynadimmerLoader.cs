/*
 * Fills a Dynadimmer view model with its default state. The public entry point checks that the
 * model is present and is a DynadimmerViewModelData. It then passes the model to a private
 * overload, along with the device properties narrowed to IPropertiesDynadimmer. That overload
 * writes fixed flag and range values, copies the optional device settings that are present, and
 * replaces the schedule with five default scenes. Properties of any other type arrive as null, and
 * only the device-specific step is skipped; the defaults are still written.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Class that loads the default model from the device properties
/// </summary>
internal static class DynadimmerLoader
{
    /// <summary>
    /// Loads the model
    /// </summary>
    /// <param name="properties">Properties of the device</param>
    /// <param name="model">The model to be loaded</param>
    internal static void LoadDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model is rejected with ArgumentException before any cast, so this error is
        // separate from the wrong-type case below.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The as cast yields null instead of throwing, so a model of another feature type reaches
        // the InvalidCastException below, whose message carries that model's FeatureId.
        DynadimmerViewModelData worldViewModel = model as DynadimmerViewModelData;
        if (worldViewModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The as cast on properties gives null for any properties type that is not
        // IPropertiesDynadimmer, and the overload accepts that null.
        LoadDeviceProperties(properties as IPropertiesDynadimmer, worldViewModel);
    }

    /// <summary>
    /// Loads the model
    /// </summary>
    /// <param name="properties">Properties of the device</param>
    /// <param name="model">The model to be loaded</param>
    private static void LoadDeviceProperties(IPropertiesDynadimmer properties, DynadimmerViewModelData model)
    {
        DynadimScene scene;
        // These flags and the MidnightOffset bounds are written before the device properties are
        // read, so they are set even when properties is null.
        model.HasFadeTime = ChangeFlags.vc(1) != 0;
        model.FillStartOfGraph = ChangeFlags.vc(1) != 0;
        model.MidnightOffset.Min = ChangeFlags.vc(84);
        model.MidnightOffset.Max = ChangeFlags.vc(85);
        // Each nullable setting is copied only when it has a value; an absent one leaves whatever
        // the model already held.
        if (properties != null)
        {
            // In old versions, the switch for the optional parameters were absent in the CFG.xml
            if (properties.ShowTimeBased != null)
            {
                model.TimeBasedType = properties.ShowTimeBased.Value;
            }

            if (properties.ShowOverride != null)
            {
                model.HasOverride = properties.ShowOverride.Value;
            }

            if (properties.MinimumDimLevel != null)
            {
                model.MinDimLevel.Value = properties.MinimumDimLevel.Value;
            }

            // MaxNumberOfScenes is set only when properties is non-null, and then from a fixed
            // value rather than from the device.
            model.MaxNumberOfScenes = ChangeFlags.vc(4);
        }

        model.HasEnabled = ChangeFlags.vc(1) != 0;
        // Clearing first means the schedule ends with exactly these five scenes in insertion
        // order, whatever it held before.
        model.Schedule.Parameters.Clear();
        // The scene variable is reused, but each step builds a new DynadimScene instance, so
        // scenes already added are left untouched. The DateTime constructor throws
        // ArgumentOutOfRangeException if any component is outside its valid range.
        scene = new DynadimScene((DynadimTwBased)ChangeFlags.vc(1), (DynadimExtendedFadeTime)ChangeFlags.vc(1));
        scene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(0), ChangeFlags.vc(26), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1));
        scene.DimLevel.Value = ChangeFlags.vc(86);
        model.Schedule.Parameters.Add(scene);
        scene = new DynadimScene((DynadimTwBased)ChangeFlags.vc(1), (DynadimExtendedFadeTime)ChangeFlags.vc(1));
        scene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(0), ChangeFlags.vc(34), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1));
        scene.DimLevel.Value = ChangeFlags.vc(92);
        model.Schedule.Parameters.Add(scene);
        scene = new DynadimScene((DynadimTwBased)ChangeFlags.vc(1), (DynadimExtendedFadeTime)ChangeFlags.vc(1));
        scene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(2), ChangeFlags.vc(0), ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(1));
        scene.DimLevel.Value = ChangeFlags.vc(45);
        model.Schedule.Parameters.Add(scene);
        scene = new DynadimScene((DynadimTwBased)ChangeFlags.vc(1), (DynadimExtendedFadeTime)ChangeFlags.vc(1));
        scene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(2), ChangeFlags.vc(6), ChangeFlags.vc(44), ChangeFlags.vc(1), ChangeFlags.vc(1));
        scene.DimLevel.Value = ChangeFlags.vc(68);
        model.Schedule.Parameters.Add(scene);
        scene = new DynadimScene((DynadimTwBased)ChangeFlags.vc(1), (DynadimExtendedFadeTime)ChangeFlags.vc(1));
        scene.Time.Value = new DateTime(ChangeFlags.vc(7), ChangeFlags.vc(0), ChangeFlags.vc(2), ChangeFlags.vc(4), ChangeFlags.vc(44), ChangeFlags.vc(1), ChangeFlags.vc(1));
        scene.DimLevel.Value = ChangeFlags.vc(93);
        model.Schedule.Parameters.Add(scene);
    }
}
