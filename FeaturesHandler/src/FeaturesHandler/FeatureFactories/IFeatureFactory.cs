using System.Collections.Generic;
using DeviceLayerInterface;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Creates the features a device has.
    /// </summary>
    public interface IFeatureFactory
    {
        List<IFeatureInfo> InitializeFeatures(List<IFeatureSettings> deviceFeatures, IDevice device = null);
    }
}
