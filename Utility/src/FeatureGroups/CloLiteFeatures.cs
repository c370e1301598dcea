namespace Utility
{
    /// <summary>
    /// Fixed names of the CloLite feature group; each value key reads as its own member name.
    /// </summary>
    public class CloLiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CloLite"; }
        }

        public string LongName
        {
            get { return "CloLite"; }
        }

        public string ShortName
        {
            get { return "CloLite"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string MaximumWorkingHours
        {
            get { return "MaximumWorkingHours"; }
        }

        public string InitialPowerLevel
        {
            get { return "InitialPowerLevel"; }
        }
    }
}
