namespace Utility
{
    /// <summary>
    /// Fixed names of the DwellTime feature group; each value key reads as its own member name.
    /// </summary>
    public class DwellTimeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DwellTime"; }
        }

        public string LongName
        {
            get { return "DwellTime"; }
        }

        public string ShortName
        {
            get { return "DwellTime"; }
        }

        public string Active
        {
            get { return "Active"; }
        }
    }
}
