using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeaturesHandler;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    /// <summary>
    /// View model for the energy meter tab. Like the diagnostics tab, its pages come from
    /// TabbedFeatureFactory, so it keeps the same feature type.
    /// </summary>
    public class EnergyMeterDeviceViewModel : FeaturesFormDeviceViewModel
    {
        public EnergyMeterDeviceViewModel(IDeviceLayer deviceLayer) : base(deviceLayer)
        {}

        internal override FeatureType FeatureType => FeatureType.Diagnostics;

        /// <summary>
        /// Keeps only features whose type is Diagnostics.
        /// </summary>
        internal override List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features)
        {
            return features.Where(x => x.FeatureType == this.FeatureType).ToList();
        }
    }
}
