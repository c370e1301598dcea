/*
 * Holds a feature's identifier, version and optional extension number, which can be set through
 * properties or constructors, and treats two settings as equal when all three values match.
 */
using System;

namespace Utility
{
    public class FeatureSettings : IFeatureSettings, IEquatable<IFeatureSettings>
    {
        public FeatureSettings() { }

        public FeatureSettings(string featureId, int featureVersion, int? featureIdExtension = null)
        {
            FeatureId = featureId;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        /// <summary>
        /// Copies the three values from another settings object; passing null throws a
        /// NullReferenceException.
        /// </summary>
        public FeatureSettings(IFeatureSettings featureSettings)
        {
            FeatureId = featureSettings.FeatureId;
            FeatureVersion = featureSettings.FeatureVersion;
            FeatureIdExtension = featureSettings.FeatureIdExtension;
        }

        public string FeatureId { get; set; }
        public int FeatureVersion { get; set; }
        public int? FeatureIdExtension { get; set; }

        public bool Equals(IFeatureSettings other)
        {
            if (other is null)
                return false;
            
            // String == compares the text ordinally, and two null extensions count as equal, so
            // ("a", 1, null) equals ("a", 1, null).
            return FeatureId == other.FeatureId && FeatureIdExtension == other.FeatureIdExtension && FeatureVersion == other.FeatureVersion;
        }
    }
}
