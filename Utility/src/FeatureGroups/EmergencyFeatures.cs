namespace Utility
{
    /// <summary>
    /// Fixed names of the Emergency feature group; each value key reads as its own member name.
    /// </summary>
    public class EmergencyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Emergency"; }
        }

        public string LongName
        {
            get { return "Emergency"; }
        }

        public string ShortName
        {
            get { return "Emergency"; }
        }

        public string EmergencyLevel
        {
            get { return "EmergencyLevel"; }
        }

        public string EmergencyEnabled
        {
            get { return "EmergencyEnabled"; }
        }

        public string EmergencyDimmingEnabled
        {
            get { return "EmergencyDimmingEnabled"; }
        }

        public string EmergencyLevelInArcPower
        {
            get { return "EmergencyLevelInArcPower"; }
        }
    }
}
