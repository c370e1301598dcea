/*
 * Test-feature view model: reports FeatureType.Test and keeps only features of that type, so the
 * test features form shows just those.
 */
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeaturesHandler;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    public class TestFeaturesDeviceViewModel : FeaturesFormDeviceViewModel
    {
        public TestFeaturesDeviceViewModel(IDeviceLayer deviceLayer) : base(deviceLayer)
        {}
      
        internal override FeatureType FeatureType => FeatureType.Test;

        internal override List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features)
        {
            return features.Where(x => x.FeatureType == this.FeatureType).ToList();
        }
    }
}
