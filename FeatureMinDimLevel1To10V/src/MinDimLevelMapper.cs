/*
 * Copies device capability values into a min-dim-level view model and builds the list of dimming
 * curves the user may pick. SyncFeatureFromViewModel checks the model, then runs Subscribe,
 * Initialise and SubscribeFastFade in that order, each writing straight onto the same view model.
 * Subscribe first applies version-based defaults through CheckVersionForwardCompatible and then
 * copies only the device values that are non-null, so a reported value replaces a default.
 * Initialise gathers the curves flagged selectable, falls back to every curve for the feature
 * version when none is flagged, and preselects the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static FeatureGenerics.FeatureGenericStrings;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;

internal static class MinDimLevelMapper
{
    /// <summary>
    /// Each step casts properties with "as", so a properties object lacking the expected type
    /// becomes null there: Subscribe then applies only the version defaults, Initialise offers the
    /// full curve list, and SubscribeFastFade changes nothing.
    /// </summary>
    internal static void SyncFeatureFromViewModel(IDeviceProperties properties,
                                                  FeatureViewModel model)
    {
        if (model is null)
        {
            throw new ArgumentException(Validator_ViewModelIsNull);
        }

        // The pattern both checks the type and binds viewModel for the calls below; a non-null
        // model of another feature type fails with its FeatureId in the message.
        if(!(model is MinDimLevel1To10VViewModelData viewModel))
        {
            throw new InvalidCastException(
                string.Format(Validator_ViewModelTypeIncorrect,
                model.FeatureId));
        }

        Subscribe(properties as IPropertiesMinDimLevel1To10V,
            viewModel);
        Initialise(properties as IPropertiesMinDimLevel1To10V,
                   viewModel);
        // The fast fade and minimum dim current flags are device properties outside
        // IPropertiesMinDimLevel1To10V.
        SubscribeFastFade(properties as DeviceProperties, viewModel);
    }

    private static void SubscribeFastFade(DeviceProperties properties,
                                          MinDimLevel1To10VViewModelData model)
    {
        if (properties is null)
        {
            return;
        }

        // Each nullable device flag is copied only when present; a null leaves the model's current
        // value in place.
        if (properties.HasFastFade != null)
        {
            model.HasFastFade = properties.HasFastFade.Value;
        }

        if (properties.HasDimOffThreshold != null)
        {
            model.HasDimOffThreshold = properties.HasDimOffThreshold.Value;
        }

        if (properties.HasFadeOnFadeOff != null)
        {
            model.HasFadeOnFadeOff = properties.HasFadeOnFadeOff.Value;
        }

        if (properties.HasMinDimCurrentLevel != null)
        {
            model.HasMinDimCurrentLevel = properties.HasMinDimCurrentLevel.Value;
        }

        // The device minimum becomes the lower bound, the stored minimum and the starting value of
        // the current level, so a later default has a known baseline to replace.
        if (properties.HasMinimumMinDimCurrentLevel != null)
        {
            model.MinimumMinDimCurrentLevel = properties.HasMinimumMinDimCurrentLevel.Value;
            model.MinDimCurrentLevel.Min = properties.HasMinimumMinDimCurrentLevel.Value;
            model.MinDimCurrentLevel.Value = properties.HasMinimumMinDimCurrentLevel.Value;
        }

        if (properties.HasMaximumMinDimCurrentLevel != null)
        {
            model.MinDimCurrentLevel.Max = properties.HasMaximumMinDimCurrentLevel.Value;
        }

        // Runs after the minimum block, so when both are reported the default wins, e.g. minimum
        // 10 and default 40 leave Value at 40.
        if (properties.HasDefaultDimCurrentLevel != null)
        {
            model.MinDimCurrentLevel.Value = properties.HasDefaultDimCurrentLevel.Value;
        }
    }

    private static void Subscribe(IPropertiesMinDimLevel1To10V properties,
                                  MinDimLevel1To10VViewModelData model)
    {
        CheckVersionForwardCompatible(model);

        if(properties is null)
        {
            return;
        }

        // OriginalMinDimLevel keeps the device minimum on its own, apart from LightLevel.Value,
        // which is also seeded from it here; Min is set before Value.
        if (properties.MinDimLvl1To10VMin != null)
        {
            model.OriginalMinDimLevel =
                properties.MinDimLvl1To10VMin.Value;
            model.LightLevel.Min = properties.MinDimLvl1To10VMin.Value;
            // not pretty but first in subscribe
            model.LightLevel.Value =
            properties.MinDimLvl1To10VMin.Value;
        }
        
        if (properties.MinDimLvl1To10VMax != null)
        {
            model.LightLevel.Max = properties.MinDimLvl1To10VMax.Value;
        }

        if (properties.MinDimLvl1To10VCurveSelection != null)
        {
            model.HasCurveSelection =
                properties.MinDimLvl1To10VCurveSelection.Value;
        }

        // The device's dim-to-off flag is taken only from feature version ConstantLookup.oe(1)
        // upward; below that, HasDimToOff keeps whatever the version defaults or earlier state
        // gave it.
        if (model.FeatureVersion >= ConstantLookup.oe(1) &&
            properties.HasDimToOff != null)
        {
            model.HasDimToOff = properties.HasDimToOff.Value;
        }

        if (properties.MinDimLvl1To10VHasEnabled != null)
        {
            model.HasEnabled = properties.MinDimLvl1To10VHasEnabled.Value;
        }
    }

    private static void Initialise(IPropertiesMinDimLevel1To10V properties,
                                    MinDimLevel1To10VViewModelData model)
    {
        // Keys are curve codes and values are display labels; entries go in in a fixed order and
        // the first one enumerated becomes the preselected curve.
        Dictionary<byte, string> curves =
            new Dictionary<byte, string>();

        if (properties != null)
        {
            // only add to the full list if property is true
            AddCurvedIfSelectable(properties, curves,
                                  (byte)ConstantLookup.oe(2));

            AddLinear1To8VIfSelectable(properties, curves,
                                       (byte)ConstantLookup.oe(0));

            AddLinear1To9VIfSelectable(properties, curves,
                                       (byte)ConstantLookup.oe(4));

            AddLog1To8VIfSelectable(properties, curves,
                                    (byte)ConstantLookup.oe(5));

            // Both reversed curves are offered only from feature version ConstantLookup.oe(1)
            // upward, matching the same gate in the fallback list below.
            if (model.FeatureVersion >= ConstantLookup.oe(1))
            {
                AddReversedLinear1To9VIfSelectable(properties, curves,
                                                   (byte)ConstantLookup.oe(3));

                AddReversedLinear0To5VIfSelectable(properties, curves,
                                                   (byte)ConstantLookup.oe(1));
            }
        }

        // With no properties, or none flagged selectable, every curve valid for this version is
        // offered, so the dictionary is never empty and First() below cannot throw.
        if (curves.Count == 0)
        {
            curves.Add((byte)ConstantLookup.oe(2),
                Strings.CurvedLabel);
            curves.Add((byte)ConstantLookup.oe(0),
                Strings.Linear1To8VLabel);
            curves.Add((byte)ConstantLookup.oe(4),
                Strings.Linear1To9VLabel);
            curves.Add((byte)ConstantLookup.oe(5),
                Strings.Log1To8VLabel);

            if (model.FeatureVersion >= ConstantLookup.oe(1))
            {
                curves.Add((byte)ConstantLookup.oe(3),
                    Strings.ReversedLinear1To9VLabel);
                curves.Add((byte)ConstantLookup.oe(1),
                    Strings.ReversedLinear0To5VLabel);
            }
        }

        // The selection is set from the first entry before AvailableCurves is replaced, so the
        // chosen key is always one of the offered curves.
        model.CurveSelection.Value = curves.First().Key;
        model.AvailableCurves = curves;
    }

    /// <summary>
    /// Each Add helper treats a null flag the same as false and adds its curve under the code
    /// passed in by Initialise.
    /// </summary>
    private static void AddCurvedIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                              Dictionary<byte, string> curves,
                                              byte index)
    {
        if (properties.MinDimLvl1To10VCurvedSelectable != null &&
           properties.MinDimLvl1To10VCurvedSelectable.Value)
        {
            curves.Add(index,
                Strings.CurvedLabel);
        }
    }

    private static void AddLinear1To8VIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                                   Dictionary<byte, string> curves,
                                                   byte index)
    {
        if (properties.MinDimLvl1To8VLinearSelectable != null &&
           properties.MinDimLvl1To8VLinearSelectable.Value)
        {
            curves.Add(index,
                Strings.Linear1To8VLabel);
        }
    }

    private static void AddLinear1To9VIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                                   Dictionary<byte, string> curves,
                                                   byte index)
    {
        if (properties.MinDimLvl1To9VLinearSelectable != null &&
           properties.MinDimLvl1To9VLinearSelectable.Value)
        {
            curves.Add(index,
                Strings.Linear1To9VLabel);
        }
    }

    private static void AddLog1To8VIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                                Dictionary<byte, string> curves,
                                                byte index)
    {
        if (properties.MinDimLvl1To8VLogSelectable != null &&
           properties.MinDimLvl1To8VLogSelectable.Value)
        {
            curves.Add(index,
                Strings.Log1To8VLabel);
        }
    }

    private static void AddReversedLinear1To9VIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                                           Dictionary<byte, string> curves,
                                                           byte index)
    {
        if (properties.MinDimLvl1To9VReversedLinearSelectable != null &&
           properties.MinDimLvl1To9VReversedLinearSelectable.Value)
        {
            curves.Add(index,
                Strings.ReversedLinear1To9VLabel);
        }
    }

    private static void AddReversedLinear0To5VIfSelectable(IPropertiesMinDimLevel1To10V properties,
                                                           Dictionary<byte, string> curves,
                                                           byte index)
    {
        if (properties.MinDimLvl0To5VReversedLinearSelectable != null &&
           properties.MinDimLvl0To5VReversedLinearSelectable.Value)
        {
            curves.Add(index,
                Strings.ReversedLinear0To5VLabel);
        }
    }

    /// <summary>
    /// Sets version-dependent visibility defaults before any device value is copied; a reported
    /// MinDimLvl1To10VHasEnabled later replaces the HasEnabled chosen here.
    /// </summary>
    private static void CheckVersionForwardCompatible(MinDimLevel1To10VViewModelData
                                                      model)
    {
        if (model.FeatureVersion == ConstantLookup.oe(0))
        {
            // must remove the components that show if it is
            // enabled or not
            model.HasEnabled = false;
        }
        else if (model.FeatureVersion == ConstantLookup.oe(4))
        {
            // This version turns the feature itself off rather than changing whether the enabled
            // control is shown.
            model.FeatureEnabled = false;
        }
        else if (model.FeatureVersion >= ConstantLookup.oe(5))
        {
            model.HasEnabled = true;
        }

        // A separate check, not part of the chain above, so it applies in addition to whichever
        // branch ran there.
        if (model.FeatureVersion == ConstantLookup.oe(3))
        {
            model.HasDimToOff = true;
        }
    }
}
