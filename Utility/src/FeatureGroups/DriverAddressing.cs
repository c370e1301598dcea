namespace Utility
{
    /// <summary>
    /// Fixed names of the DriverAddressing feature group; each value key reads as its own member name.
    /// </summary>
    public class DriverAddressing : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DriverAddressing"; }
        }

        public string LongName
        {
            get { return "DriverAddressing"; }
        }

        public string ShortName
        {
            get { return "DriverAddressing"; }
        }

        public string Personality
        {
            get { return "Personality"; }
        }

        public string DmxAddress
        {
            get { return "DmxAddress"; }
        }

        public string Grouping
        {
            get { return "Grouping"; }
        }

        public string GroupSize
        {
            get { return "GroupSize"; }
        }

        public string GroupAddress
        {
            get { return "GroupAddress"; }
        }
    }
}
