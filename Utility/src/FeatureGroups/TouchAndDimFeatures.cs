namespace Utility
{
    /// <summary>
    /// Fixed names of the TouchAndDim feature group; each value key reads as its own member name.
    /// </summary>
    public class TouchAndDimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "TouchAndDim"; }
        }

        public string LongName
        {
            get { return "TouchAndDim"; }
        }

        public string ShortName
        {
            get { return "TouchAndDim"; }
        }

        public string TWEnabled
        {
            get { return "TWEnabled"; }
        }

        public string PowerOnCCT
        {
            get { return "PowerOnCCT"; }
        }

        public string IgnoreToggleLimits
        {
            get { return "IgnoreToggleLimits"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string BrownOutLevel
        {
            get { return "BrownOutLevel"; }
        }
    }
}
