/*
 * Copies tunable-white device property values into a feature view model so the UI shows the state
 * read from a device. ApplyFeatureValues picks one of two parallel method chains by
 * FeatureVersion: version 4 uses TunableWhiteViewModelData, and every other version uses
 * TunableWhiteWithoutDALI209ViewModelData. Each chain first copies the scalar values, then
 * rebuilds the light-output option list and its availability status. A property that is null is
 * skipped, so the model keeps its earlier value. This lets partial readings be applied without
 * wiping fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureTunableWhite;
using Utility;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;

/// <summary>
/// Holds no state; every call works only on the arguments it receives, so calls can run in any
/// order.
/// </summary>
internal static class TunableWhiteStateCopier
{
    /// <summary>
    /// Throws if the model is missing or is the wrong type for its FeatureVersion; properties that
    /// are not IPropertiesTunableWhite become null through the `as` casts and leave the model
    /// untouched.
    /// </summary>
    internal static void ApplyFeatureValues(
        IDeviceProperties properties, 
        FeatureViewModel model)
    {
        // A null model is rejected before FeatureVersion is read, so it gives an ArgumentException
        // rather than a NullReferenceException.
        if (model == null)
        {
            throw new ArgumentException(
                FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Get the specific data from model
        if (model.FeatureVersion == 4)
        {
            // Version 4 requires the full view model type; any other type gets an
            // InvalidCastException whose message names the model's FeatureId.
            if (!(model is TunableWhiteViewModelData tunableWhiteViewModel))
            {
                throw new InvalidCastException(string.Format(
                    FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
            }

            UpdateViewModelFromTunableWhiteProperties(
                properties as IPropertiesTunableWhite, tunableWhiteViewModel);
        }
        else
        {
            // Every version other than 4, including 0 or unknown values, takes this branch and
            // needs the WithoutDALI209 view model type.
            if (!(model is TunableWhiteWithoutDALI209ViewModelData tunableWhiteViewModel))
            {
                throw new InvalidCastException(string.Format(
                    FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
            }

            UpdateViewModelFromTunableWhiteProperties(
                properties as IPropertiesTunableWhite, tunableWhiteViewModel);
        }
    }

    /// <summary>
    /// Version-4 chain: basic CCT limits, then the colour and temperature values, then the
    /// light-output option list.
    /// </summary>
    private static void UpdateViewModelFromTunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteViewModelData model)
    {
        // Null properties, including a device object that is not IPropertiesTunableWhite, end the
        // update with the model unchanged.
        if (properties == null)
        {
            return;
        }

        UpdateBasicTunableWhiteProperties(properties, model);

        UpdateUPdlV207TunableWhiteProperties(properties, model);
        // This runs last because it may mark LightOutputOverTc as Unavailable after its Value has
        // already been copied, so the status reflects the device's option mask.
        UpdateUPdlV3_00TunableWhiteProperties(properties, model);
    }

    /// <summary>
    /// Copies the CCT lower and upper limits, each only when the device reports it.
    /// </summary>
    private static void UpdateBasicTunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteViewModelData model)
    {
        if (properties.CctMinimumLanralin != null)
        {
            model.CctMinimumLanralin = (ushort)properties.CctMinimumLanralin;
        }

        if (properties.CctMaximumLanralin != null)
        {
            model.CctMaximumLanralin = (ushort)properties.CctMaximumLanralin;
        }
    }

    /// <summary>
    /// Besides the fields shared with the other chain, this version also copies PowerOnTc and
    /// SystemFailureTc.
    /// </summary>
    private static void UpdateUPdlV207TunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteViewModelData model)
    {
        UpdateCoolWarmProperties(properties, model);
        UpdateFlexTuningProperties(properties, model);

        // The value is narrowed to a byte; the status of this parameter is decided later by
        // UpdateUPdlV3_00TunableWhiteProperties.
        if (properties.LightOutputOverTc != null)
        {
            model.LightOutputOverTc.Value = (byte)properties.LightOutputOverTc;
        }

        if (properties.PowerOnTc != null)
        {
            model.PowerOnTc.Value = (ushort)properties.PowerOnTc;
        }

        if (properties.CoolLanralin != null)
        {
            model.CoolLANRALIN.Value = (ushort)properties.CoolLanralin;
        }

        if (properties.WarmLanralin != null)
        {
            model.WarmLANRALIN.Value = (ushort)properties.WarmLanralin;
        }

        if (properties.SystemFailureTc != null)
        {
            model.SystemFailureTc.Value = (ushort)properties.SystemFailureTc;
        }

        if (properties.FlexTuneProperties != null)
        {
            model.FlexTuneProperties.Value = (int)properties.FlexTuneProperties;
        }
    }

    /// <summary>
    /// Copies the cool-end chromaticity, temperature, rated lumen and current values.
    /// </summary>
    private static void UpdateCoolWarmProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteViewModelData model)
    {
        if (properties.CoolX != null)
        {
            model.CoolX.Value = (ushort)properties.CoolX;
        }

        if (properties.CoolY != null)
        {
            model.CoolY.Value = (ushort)properties.CoolY;
        }

        // One reading fills two fields: the int physical value and a ushort copy in TcCoolest. For
        // example, 6500 sets both to 6500.
        if (properties.TcPhysicalCoolest != null)
        {
            model.TcPhysicalCoolest.Value = (int)properties.TcPhysicalCoolest;
            model.TcCoolest.Value = (ushort)(int)properties.TcPhysicalCoolest;
        }

        if (properties.CoolRatedLm != null)
        {
            model.CoolRatedLm.Value = (int)properties.CoolRatedLm;
        }

        if (properties.CoolRatedCurrent != null)
        {
            model.CoolRatedCurrent.Value = (int)properties.CoolRatedCurrent;
        }
    }

    /// <summary>
    /// Rebuilds the light-output option list from the device's option byte and sets
    /// LightOutputOverTc to Unavailable when no usable option remains. On success the status is
    /// left as it was.
    /// </summary>
    private static void UpdateUPdlV3_00TunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteViewModelData model)
    {
        if(properties.CctLightOutputControlOptions != null)
        {
            model.CctLightOutputControlOptions = (byte)properties.
                CctLightOutputControlOptions;

            // Keeps only the default options whose key passes Calculation.IsBitSet against the
            // option byte; a byte of 0 can yield an empty list.
            model.LightOutputOverTcList =
                GetLightOutputControlOptionsDictionary(
                    model.CctLightOutputControlOptions);
            // An empty filtered list means no option is allowed, so the parameter is marked
            // Unavailable with LocalizedText16.
            if (model.LightOutputOverTcList.Any() == false)
            {
                model.LightOutputOverTc.Status =
                    ParameterStatus.Unavailable;

                model.LightOutputOverTc.StatusMessage =
                    Strings.LocalizedText16;

                return;
            }

            // Dictionary is non-empty here, so First cannot throw.
            var firstLightOutputOption = model.LightOutputOverTcList.First();
            var firstLightOutputKeyString = firstLightOutputOption.Key.ToString();

            // The key goes through its string form, so only keys from 0 to 255 parse as a byte. A
            // key such as 300 or -1 fails and marks the parameter Unavailable with
            // LocalizedText13.
            if (!(byte.TryParse(firstLightOutputKeyString, out var firstLightOutputControlByte)))
            {
                model.LightOutputOverTc.Status =
                    ParameterStatus.Unavailable;

                model.LightOutputOverTc.StatusMessage =
                    Strings.LocalizedText13;

                return;
            }
        }
        else
        {
            // When the device gives no option byte, the full default list is shown, the stored
            // mask is reset to 0, and the parameter is marked Unavailable.
            model.LightOutputOverTcList = TunableWhiteDefaults.LightOutputOverTcList;
            model.CctLightOutputControlOptions = 0;
            model.LightOutputOverTc.Status = ParameterStatus.Unavailable;
            model.LightOutputOverTc.StatusMessage = Strings.LocalizedText16;
        }
    }

    /// <summary>
    /// Returns a new dictionary holding the subset of TunableWhiteDefaults.LightOutputOverTcList
    /// selected by the option byte, with keys and labels kept as they are.
    /// </summary>
    private static Dictionary<int, string> GetLightOutputControlOptionsDictionary(byte availableOptions)
    {
        return TunableWhiteDefaults.LightOutputOverTcList
        .Where(o => Calculation.IsBitSet(o.Key, availableOptions))
        .ToDictionary(o => o.Key, o => o.Value);
    }

    /// <summary>
    /// Non-version-4 chain: the same order as the version-4 chain, but with the smaller set of
    /// copied fields for this model type.
    /// </summary>
    private static void UpdateViewModelFromTunableWhiteProperties(
       IPropertiesTunableWhite properties,
       TunableWhiteWithoutDALI209ViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        UpdateBasicTunableWhiteProperties(properties, model);

        UpdateUPdlV3_00TunableWhitePropertiesWithoutDALI209(properties, model);
        // Runs after the value copy so that an empty or missing option mask can still mark
        // LightOutputOverTc as Unavailable.
        UpdateUPdlV3_00TunableWhiteProperties(properties, model);
    }

    /// <summary>
    /// Same CCT limit copy as the version-4 overload, written against the other model type.
    /// </summary>
    private static void UpdateBasicTunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteWithoutDALI209ViewModelData model)
    {
        if (properties.CctMinimumLanralin != null)
        {
            model.CctMinimumLanralin = (ushort)properties.CctMinimumLanralin;
        }

        if (properties.CctMaximumLanralin != null)
        {
            model.CctMaximumLanralin = (ushort)properties.CctMaximumLanralin;
        }
    }

    /// <summary>
    /// Unlike the version-4 chain, this does not copy PowerOnTc or SystemFailureTc.
    /// </summary>
    private static void UpdateUPdlV3_00TunableWhitePropertiesWithoutDALI209(
     IPropertiesTunableWhite properties,
     TunableWhiteWithoutDALI209ViewModelData model)
    {
        UpdateCoolWarmProperties(properties, model);
        UpdateFlexTuningProperties(properties, model);

        // This copy's status is also settled afterwards by the option-list step.
        if (properties.LightOutputOverTc != null)
        {
            model.LightOutputOverTc.Value = (byte)properties.LightOutputOverTc;
        }

        if (properties.CoolLanralin != null)
        {
            model.CoolLANRALIN.Value = (ushort)properties.CoolLanralin;
        }

        if (properties.WarmLanralin != null)
        {
            model.WarmLANRALIN.Value = (ushort)properties.WarmLanralin;
        }

        if (properties.FlexTuneProperties != null)
        {
            model.FlexTuneProperties.Value = (int)properties.FlexTuneProperties;
        }
    }
    /// <summary>
    /// Same as the version-4 cool-end copy, except the temperature fills only TcPhysicalCoolest.
    /// </summary>
    private static void UpdateCoolWarmProperties(
      IPropertiesTunableWhite properties,
      TunableWhiteWithoutDALI209ViewModelData model)
    {
        if (properties.CoolX != null)
        {
            model.CoolX.Value = (ushort)properties.CoolX;
        }

        if (properties.CoolY != null)
        {
            model.CoolY.Value = (ushort)properties.CoolY;
        }

        // Unlike the version-4 overload, no ushort TcCoolest copy is written for this model type.
        if (properties.TcPhysicalCoolest != null)
        {
            model.TcPhysicalCoolest.Value = (int)properties.TcPhysicalCoolest;
        }

        if (properties.CoolRatedLm != null)
        {
            model.CoolRatedLm.Value = (int)properties.CoolRatedLm;
        }

        if (properties.CoolRatedCurrent != null)
        {
            model.CoolRatedCurrent.Value = (int)properties.CoolRatedCurrent;
        }
    }
    /// <summary>
    /// Copies the warm-end chromaticity, temperature, rated lumen and current values for the
    /// non-version-4 model; the temperature fills only TcPhysicalWarmest.
    /// </summary>
    private static void UpdateFlexTuningProperties(
      IPropertiesTunableWhite properties,
      TunableWhiteWithoutDALI209ViewModelData model)
    {
        if (properties.WarmX != null)
        {
            model.WarmX.Value = (ushort)properties.WarmX;
        }

        if (properties.WarmY != null)
        {
            model.WarmY.Value = (ushort)properties.WarmY;
        }

        if (properties.TcPhysicalWarmest != null)
        {
            model.TcPhysicalWarmest.Value = (int)properties.TcPhysicalWarmest;
        }

        if (properties.WarmRatedLm != null)
        {
            model.WarmRatedLm.Value = (int)properties.WarmRatedLm;
        }

        if (properties.WarmRatedCurrent != null)
        {
            model.WarmRatedCurrent.Value = (int)properties.WarmRatedCurrent;
        }
    }
    /// <summary>
    /// Same option-list logic as the version-4 overload: a null byte gives the default list and
    /// Unavailable, an empty filter result gives LocalizedText16, and a first key outside the byte
    /// range gives LocalizedText13.
    /// </summary>
    private static void UpdateUPdlV3_00TunableWhiteProperties(
        IPropertiesTunableWhite properties,
        TunableWhiteWithoutDALI209ViewModelData model)
    {
        if (properties.CctLightOutputControlOptions != null)
        {
            model.CctLightOutputControlOptions = (byte)properties.
                CctLightOutputControlOptions;

            model.LightOutputOverTcList =
                GetLightOutputControlOptionsDictionary(
                    model.CctLightOutputControlOptions);
            if (model.LightOutputOverTcList.Any() == false)
            {
                model.LightOutputOverTc.Status =
                    ParameterStatus.Unavailable;

                model.LightOutputOverTc.StatusMessage =
                    Strings.LocalizedText16;

                return;
            }

            var firstLightOutputOption = model.LightOutputOverTcList.First();
            var firstLightOutputKeyString = firstLightOutputOption.Key.ToString();

            if (!(byte.TryParse(firstLightOutputKeyString, out var firstLightOutputControlByte)))
            {
                model.LightOutputOverTc.Status =
                    ParameterStatus.Unavailable;

                model.LightOutputOverTc.StatusMessage =
                    Strings.LocalizedText13;

                return;
            }
        }
        else
        {
            model.LightOutputOverTcList = TunableWhiteDefaults.LightOutputOverTcList;
            model.CctLightOutputControlOptions = 0;
            model.LightOutputOverTc.Status = ParameterStatus.Unavailable;
            model.LightOutputOverTc.StatusMessage = Strings.LocalizedText16;
        }
    }
    /// <summary>
    /// Warm-end copy for the version-4 model, the counterpart of UpdateCoolWarmProperties.
    /// </summary>
    private static void UpdateFlexTuningProperties(
       IPropertiesTunableWhite properties,
       TunableWhiteViewModelData model)
    {
        if (properties.WarmX != null)
        {
            model.WarmX.Value = (ushort)properties.WarmX;
        }

        if (properties.WarmY != null)
        {
            model.WarmY.Value = (ushort)properties.WarmY;
        }

        if (properties.TcPhysicalWarmest != null)
        {
            model.TcPhysicalWarmest.Value = (int)properties.TcPhysicalWarmest;
            // As with the coolest value, one reading fills both the int physical field and the
            // ushort TcWarmest. For example, 2700 sets both to 2700.
            model.TcWarmest.Value = (ushort)(int)properties.TcPhysicalWarmest;
        }

        if (properties.WarmRatedLm != null)
        {
            model.WarmRatedLm.Value = (int)properties.WarmRatedLm;
        }

        if (properties.WarmRatedCurrent != null)
        {
            model.WarmRatedCurrent.Value = (int)properties.WarmRatedCurrent;
        }
    }

}
