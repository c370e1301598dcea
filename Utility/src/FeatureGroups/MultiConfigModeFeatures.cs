namespace Utility
{
    /// <summary>
    /// Fixed names of the MultiConfigMode feature group; each value key reads as its own member name.
    /// </summary>
    public class MultiConfigModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "MultiConfigMode"; }
        }

        public string LongName
        {
            get { return "MultiConfigMode"; }
        }

        public string ShortName
        {
            get { return "MultiConfigMode"; }
        }

        public string ConfigurationMode
        {
            get { return "ConfigurationMode"; }
        }

        public string MultiConfigValues
        {
            get { return "MultiConfigValues"; }
        }

        public string DefaultConfigurationMode
        {
            get { return "DefaultConfigurationMode"; }
        }

        public string OneOf207
        {
            get { return "OneOf207"; }
        }

        public string TwoOf207
        {
            get { return "TwoOf207"; }
        }

        public string ThreeOf207
        {
            get { return "ThreeOf207"; }
        }

        public string FourOf207
        {
            get { return "FourOf207"; }
        }

        public string OneOf209TC
        {
            get { return "OneOf209TC"; }
        }

        public string TwoOf209TC
        {
            get { return "TwoOf209TC"; }
        }

        public string OneOf209RGBWAF
        {
            get { return "OneOf209RGBWAF"; }
        }

        public string OneOf209RGBWAFPlusXY
        {
            get { return "OneOf209RGBWAFPlusXY"; }
        }

        public string OneOf207PlusOneOf209TC
        {
            get { return "OneOf207PlusOneOf209TC"; }
        }
    }
}
