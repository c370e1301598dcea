/*
 * Specialises the features-form device view model for configuration features: FeatureType reports
 * CONFIGURATION_FEATURE, and FilterFeatures keeps only the entries of a feature list whose own
 * FeatureType matches it.
 */
using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using System.Linq;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    public class ConfigurationDeviceViewModel : FeaturesFormDeviceViewModel
    {
        #region Constructor

        internal ConfigurationDeviceViewModel(IDeviceLayer deviceLayer) : base(deviceLayer)
        {
        }

        #endregion

        #region properties

        internal override FeatureType FeatureType => FeatureType.CONFIGURATION_FEATURE;

        #endregion

        #region methods

        internal override List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features)
        {
            // Builds a new list, so the caller's list is left unchanged, and an empty input gives
            // an empty result.
            return features.Where(x => x.FeatureType == FeatureType.CONFIGURATION_FEATURE).ToList();
        }

        #endregion
    }
}
