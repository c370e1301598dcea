/*
 * The installer counterpart of the configuration view model reports INSTALLER_FEATURE as its type
 * and narrows a feature list to installer features, which InstallerForm then shows.
 */
using System.Collections.Generic;
using DeviceLayerInterface;
using FeaturesHandler;
using System.Linq;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    public class InstallerDeviceViewModel : FeaturesFormDeviceViewModel
    {
        #region Constructor

        internal InstallerDeviceViewModel(IDeviceLayer deviceLayer) : base(deviceLayer)
        {
        }

        #endregion

        #region properties

        internal override FeatureType FeatureType => FeatureType.INSTALLER_FEATURE;

        #endregion

        #region methods

        internal override List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features)
        {
            // Returns a new list, and entries of every other feature type are dropped.
            return features.Where(x => x.FeatureType == FeatureType.INSTALLER_FEATURE).ToList();
        }

        #endregion
    }
}
