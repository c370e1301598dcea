namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali207DC feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali207DCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali207DC"; }
        }

        public string LongName
        {
            get { return "Dali207DC"; }
        }

        public string ShortName
        {
            get { return "Dali207DC"; }
        }

        public string Channel1FastFadeTime
        {
            get { return "Channel1FastFadeTime"; }
        }

        public string Channel1DimmingCurve
        {
            get { return "Channel1DimmingCurve"; }
        }

        public string Channel2FastFadeTime
        {
            get { return "Channel2FastFadeTime"; }
        }

        public string Channel2DimmingCurve
        {
            get { return "Channel2DimmingCurve"; }
        }

        public string Channel1Dali207DC
        {
            get { return "Channel1Dali207DC"; }
        }

        public string Channel2Dali207DC
        {
            get { return "Channel2Dali207DC"; }
        }

        public string Dali207DCChannelValues
        {
            get { return "Dali207DCChannelValues"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ConfigurationPower
        {
            get { return "ConfigurationPower"; }
        }
    }
}
