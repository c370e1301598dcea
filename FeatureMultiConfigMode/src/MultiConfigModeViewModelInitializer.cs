/*
 * Fills a multi-config-mode view model from the properties a device reports. The public Init
 * checks the model's type and then hands it to the private Init. The private Init first copies
 * each reported per-configuration value into the matching parameter. It then picks
 * ConfigurationMode from the device default if one is reported, or else from the first reported
 * configuration in a fixed order. Values the device does not report keep whatever the model
 * already held.
 */
namespace FeatureMultiConfigMode
{
    public static class MultiConfigModeViewModelInitializer
    {
        /// <summary>
        /// Throws ArgumentException for a null model and InvalidCastException for a model of
        /// another type; properties may be null.
        /// </summary>
        public static void Init(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            if (model == null)
            {
                throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            MultiConfigModeViewModelData viewModel = model as MultiConfigModeViewModelData;
            if (viewModel == null)
            {
                throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            // Properties that do not implement IPropertiesMultiConfigMode become null here, so the
            // model is left untouched.
            Init(properties as DeviceLayerInterface.FeatureProperties.IPropertiesMultiConfigMode, viewModel);
        }

        private static void Init(DeviceLayerInterface.FeatureProperties.IPropertiesMultiConfigMode properties, MultiConfigModeViewModelData model)
        {
            if (properties == null)
            {
                return;
            }

            // Each value is copied only when the device reports it; an absent value leaves the
            // parameter at its current value, which on a fresh model is the default from the
            // parameter dictionary.
            if (properties.OneOf207.HasValue)
            {
                model.OneOf207.Value = properties.OneOf207.Value;
            }

            if (properties.TwoOf207.HasValue)
            {
                model.TwoOf207.Value = properties.TwoOf207.Value;
            }

            if (properties.ThreeOf207.HasValue)
            {
                model.ThreeOf207.Value = properties.ThreeOf207.Value;
            }

            if (properties.FourOf207.HasValue)
            {
                model.FourOf207.Value = properties.FourOf207.Value;
            }

            if (properties.OneOf209TC.HasValue)
            {
                model.OneOf209TC.Value = properties.OneOf209TC.Value;
            }

            if (properties.TwoOf209TC.HasValue)
            {
                model.TwoOf209TC.Value = properties.TwoOf209TC.Value;
            }

            if (properties.OneOf209RGBWAF.HasValue)
            {
                model.OneOf209RGBWAF.Value = properties.OneOf209RGBWAF.Value;
            }

            if (properties.OneOf209RGBWAFPlusXY.HasValue)
            {
                model.OneOf209RGBWAFPlusXY.Value = properties.OneOf209RGBWAFPlusXY.Value;
            }

            if (properties.OneOf207PlusOneOf209TC.HasValue)
            {
                model.OneOf207PlusOneOf209TC.Value = properties.OneOf207PlusOneOf209TC.Value;
            }

            // The reported default is written into ConfigurationMode, the selected mode, and not
            // into the model's DefaultConfigurationMode parameter.
            if (properties.DefaultConfigurationMode.HasValue)
            {
                model.ConfigurationMode.Value = properties.DefaultConfigurationMode.Value;
                // Each return stops the fall-through, so a higher-priority source is not
                // overwritten by a later check.
                return;
            }

            // Without a device default, the first reported configuration in this order decides the
            // mode. For example, if only TwoOf207 and OneOf209TC are reported, the OneOf207 check
            // fails, and the TwoOf207 check sets the mode and returns.
            if (properties.OneOf207.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.OneOf207;
                return;
            }

            if (properties.TwoOf207.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.TwoOf207;
                return;
            }

            if (properties.ThreeOf207.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.ThreeOf207;
                return;
            }

            if (properties.FourOf207.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.FourOf207;
                return;
            }

            if (properties.OneOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.OneOf209TC;
                return;
            }

            if (properties.TwoOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.TwoOf209TC;
                return;
            }

            if (properties.OneOf209RGBWAF.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.OneOf209RGBWAF;
                return;
            }

            if (properties.OneOf209RGBWAFPlusXY.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.OneOf209RGBWAFPlusXY;
                return;
            }

            // If no configuration is reported at all, ConfigurationMode keeps its previous value.
            if (properties.OneOf207PlusOneOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = (byte)MultiConfigModeConfiguration.OneOf207PlusOneOf209TC;
            }
        }
    }
}
