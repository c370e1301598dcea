/*
 * Records one use of a feature on a device as an analytics event, keeping its four values in a
 * private nested object that ToString formats for reading and ToSerialize hands out as the
 * payload.
 */
using Analytics;

namespace MultiOne
{
    namespace Forms.FeaturesForm
    {
        public class UsedFeatureAnalyticsObject:AnalyticsObjectBase
        {
            /// <summary>
            /// Created at declaration so the constructor can set its properties directly; it is
            /// never replaced afterwards.
            /// </summary>
            private FeatureUsed _featureUsed = new FeatureUsed();

           
            public UsedFeatureAnalyticsObject(string featureName, int featureVersion,string deviceName, string deviceVersion)
            {
                _featureUsed.FeatureName = featureName;
                _featureUsed.FeatureVersion = featureVersion;
                _featureUsed.DeviceName = deviceName;
                _featureUsed.DeviceVersion = deviceVersion;
            }
            public override string ToString()
            {
                // With arguments "Scan", 2, "Driver", "1.4" this gives "Feature Scan version 2
                // Device Driver 1.4".
                return string.Format("Feature {0} version {1} Device {2} {3}",
                    _featureUsed.FeatureName,
                    _featureUsed.FeatureVersion,
                    _featureUsed.DeviceName,
                    _featureUsed.DeviceVersion);
            }

            /// <summary>
            /// Returns the held instance itself, typed as object because the nested class is
            /// private to this type.
            /// </summary>
            public override object ToSerialize()
            {
                return _featureUsed;
            }

            class FeatureUsed
            {
                public string FeatureName { get; set; }
                public int FeatureVersion { get; set; }
                public string DeviceName { get; set; }
                public string DeviceVersion { get; set; }
            }
        }
    }

}
