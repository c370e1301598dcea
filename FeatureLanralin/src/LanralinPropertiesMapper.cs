/*
 * Copies Lanralin and PWM properties reported by a device into a LanralinViewModelData.
 * InitializeLanralinViewModel checks the model, then MapLanralinProperties reads the current
 * limits, enabling mode, default mode and value, and the warning flag. It then calls
 * MapPwmProperties, whose points may replace those limits, and converts the device enums into
 * view-model enums through SetModes. Missing properties, or a properties object that lacks the
 * interface, leave the model's limits and values in place, while the two modes fall back to the
 * values computed at the start.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureLanralin;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

static class LanralinPropertiesMapper
    {
        /// <summary>
        /// A null model or a model of the wrong type throws. A properties object that does not
        /// implement IPropertiesLanralin arrives as null and is accepted, so only the fallback
        /// modes get applied.
        /// </summary>
        internal static void InitializeLanralinViewModel(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            if (!(model is LanralinViewModelData lanralinModel))
                throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            MapLanralinProperties(properties as IPropertiesLanralin, lanralinModel);
        }

        private static void MapLanralinProperties(IPropertiesLanralin properties, LanralinViewModelData model)
        {
            // Off stays the default mode unless the device reports one, so a device without
            // LanralinDefaultMode maps to Off.
            var defaultMode = LanralinDefaultMode.Off;
            // The fallback enabling mode is taken from the model's own state, so it survives the
            // round trip. ExternalRSet becomes EnabledWithDmx and then ExternalRSet again;
            // anything else becomes Enabled and then Enable, which also sets HasEnabled to true.
            var enablingMode = model.EnablingMode == LanralinViewModelData.LanralinEnablingMode.ExternalRSet
                ? LanralinEnablingMode.EnabledWithDmx
                : LanralinEnablingMode.Enabled;

            if (properties != null)
            {
                if (properties.LanralinMaxCurrent != null)
                    model.LanralinValue.Max = properties.LanralinMaxCurrent.Value;
                if (properties.LanralinMinCurrent != null)
                    model.LanralinValue.Min = properties.LanralinMinCurrent.Value;

                if (properties.LanralinEnablingMode != null)
                    enablingMode = properties.LanralinEnablingMode.Value;

                if (properties.LanralinDefaultMode != null)
                {
                    defaultMode = properties.LanralinDefaultMode.Value;

                    // The default value is copied only in OnDali mode; in the other modes the
                    // model's LanralinValue.Value is left unchanged.
                    if (defaultMode == LanralinDefaultMode.OnDali && properties.LanralinDefaultValue != null)
                    {
                        model.LanralinValue.Value = properties.LanralinDefaultValue.Value;
                    }
                }

                if (properties.ShowNtcOnLedSetWarningOnLanralinTab != null)
                {
                    model.ShowNtcOnLedSetWarning = properties.ShowNtcOnLedSetWarningOnLanralinTab.Value;
                }
            }

            // Runs after the plain limits because the PWM points, when present, overwrite
            // LanralinValue.Min and Max.
            MapPwmProperties(properties as IPropertiesLanralinPwm, model);

            // HasEnabled is false only for Disabled. Disabled still maps to the Enable view-model
            // mode, so this flag alone carries the disabled state.
            model.HasEnabled = IsEnabled(enablingMode);
            model.SetModes(ToViewModelEnablingMode(enablingMode), ToViewModelDefaultMode(defaultMode));
        }

      
        private static void MapPwmProperties(IPropertiesLanralinPwm properties, LanralinViewModelData model)
        {
            if (properties != null)
            {
                // PWM points are read only when the device reports a count. NumberOfPoints is
                // copied as reported and is not compared with how many of the four point values
                // are non-null.
                if (properties.LanralinPwmNumberOfPoints != null)
                {
                    model.NumberOfPoints = properties.LanralinPwmNumberOfPoints.Value;

                    MapPwmPoints(properties, model);
                }
            }
        }

        /// <summary>
        /// Both lists are cleared first, so points from an earlier mapping never remain. If all
        /// four current points are null, LanralinValues ends empty and Min and Max keep their
        /// earlier values.
        /// </summary>
        private static void MapPwmPoints(IPropertiesLanralinPwm aocpwmProperties, LanralinViewModelData model)
        {
            model.LanralinValues.Clear();
            var lanralinValues = new List<int?>
            {
                aocpwmProperties.LanralinPwmCurrentPoint1,
                aocpwmProperties.LanralinPwmCurrentPoint2,
                aocpwmProperties.LanralinPwmCurrentPoint3,
                aocpwmProperties.LanralinPwmCurrentPoint4
            };

            var pwmWidthvalues = new List<int?>
            {
                aocpwmProperties.LanralinPwmPulseWidthPoint1,
                aocpwmProperties.LanralinPwmPulseWidthPoint2,
                aocpwmProperties.LanralinPwmPulseWidthPoint3,
                aocpwmProperties.LanralinPwmPulseWidthPoint4
            };

            model.PwmWidthValues.Clear();

            // Null points are skipped rather than kept as gaps, so the list can be shorter than
            // four and index i in LanralinValues need not match index i in PwmWidthValues.
            foreach (var aop in lanralinValues)
            {
                if (aop != null)
                    model.LanralinValues.Add(aop.Value);
            }

            foreach (var pwmWidthValue in pwmWidthvalues)
            {
                if (pwmWidthValue != null)
                    model.PwmWidthValues.Add(pwmWidthValue.Value);
            }

            if (model.LanralinValues.Any())
            {
                // Min and Max are positional, not the numeric extremes of the list. For example,
                // points 100, null, 300 and 500 give Min 100 and Max 500, but points in descending
                // order would give a Min above the Max.
                model.LanralinValue.Min = model.LanralinValues.First();
                model.LanralinValue.Max = model.LanralinValues.Last();
            }
        }

        #region Device to view model

        private static LanralinViewModelData.LanralinEnablingMode ToViewModelEnablingMode(LanralinEnablingMode enablingMode)
        {
            switch (enablingMode)
            {
                // Enabled and Disabled both map to Enable. An undefined enum value, such as one
                // cast from an unknown integer, reaches default and throws.
                case LanralinEnablingMode.EnabledWithDmx:
                    return LanralinViewModelData.LanralinEnablingMode.ExternalRSet;
                case LanralinEnablingMode.Enabled:
                case LanralinEnablingMode.Disabled:
                    return LanralinViewModelData.LanralinEnablingMode.Enable;
                default:
                    throw new ArgumentException(StringLookup.oi(25691));
            }
        }

        private static bool IsEnabled(LanralinEnablingMode enablingMode)
        {
            switch (enablingMode)
            {
                case LanralinEnablingMode.Enabled:
                case LanralinEnablingMode.EnabledWithDmx:
                    return true;
                case LanralinEnablingMode.Disabled:
                    return false;
                default:
                    throw new ArgumentException(StringLookup.oi(25667));
            }
        }

        private static LanralinViewModelData.LanralinDefaultMode ToViewModelDefaultMode(LanralinDefaultMode defaultMode)
        {
            switch (defaultMode)
            {
                // Off, the fallback default mode in MapLanralinProperties, therefore appears in
                // the view model as MinimumValue.
                case LanralinDefaultMode.Ntc:
                    return LanralinViewModelData.LanralinDefaultMode.FixedValue;
                case LanralinDefaultMode.Off:
                    return LanralinViewModelData.LanralinDefaultMode.MinimumValue;
                case LanralinDefaultMode.OnDali:
                    return LanralinViewModelData.LanralinDefaultMode.DefaultValue;
                default:
                    throw new ArgumentException(StringLookup.oi(26027));
            }
        }
        #endregion
    }
