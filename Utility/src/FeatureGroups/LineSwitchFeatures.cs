namespace Utility
{
    /// <summary>
    /// Fixed names of the LineSwitch feature group; each value key reads as its own member name.
    /// </summary>
    public class LineSwitchFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "LineSwitch"; }
        }

        public string LongName
        {
            get { return "LineSwitch"; }
        }

        public string ShortName
        {
            get { return "LineSwitch"; }
        }

        public string LevelTwoEnabled
        {
            get { return "LevelTwoEnabled"; }
        }

        public string LevelTwoDelayTime
        {
            get { return "LevelTwoDelayTime"; }
        }

        public string LevelTwoValue
        {
            get { return "LevelTwoValue"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string FadeValues
        {
            get { return "FadeValues"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string MinDimLevel
        {
            get { return "MinDimLevel"; }
        }

        public string SwitchOffDelayTime
        {
            get { return "SwitchOffDelayTime"; }
        }

        public string FadeOnTime
        {
            get { return "FadeOnTime"; }
        }

        public string FadeOffTime
        {
            get { return "FadeOffTime"; }
        }

        public string LowVoltageLevel
        {
            get { return "LowVoltageLevel"; }
        }

        public string HighVoltageLevel
        {
            get { return "HighVoltageLevel"; }
        }

        public string Fade
        {
            get { return "Fade"; }
        }
    }
}
