namespace Utility
{
    /// <summary>
    /// Fixed names of the Zenmetix feature group; each value key reads as its own member name.
    /// </summary>
    public class ZenmetixFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Zenmetix"; }
        }

        public string LongName
        {
            get { return "Zenmetix"; }
        }

        public string ShortName
        {
            get { return "Zenmetix"; }
        }

        public string InactiveDimLevel
        {
            get { return "InactiveDimLevel"; }
        }

        public string ActiveDimLevel
        {
            get { return "ActiveDimLevel"; }
        }

        public string SwitchOffDelay
        {
            get { return "SwitchOffDelay"; }
        }

        public string Polarity
        {
            get { return "Polarity"; }
        }

        public string Mode
        {
            get { return "Mode"; }
        }

        public string HoldOffDelay
        {
            get { return "HoldOffDelay"; }
        }

        public string FadeOnTime
        {
            get { return "FadeOnTime"; }
        }

        public string FadeOffTime
        {
            get { return "FadeOffTime"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string EnableOutputOff
        {
            get { return "EnableOutputOff"; }
        }
    }
}
