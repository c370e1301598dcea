namespace Utility
{
    /// <summary>
    /// Fixed names of the Clo feature group; each value key reads as its own member name.
    /// </summary>
    public class CloFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Clo"; }
        }

        public string LongName
        {
            get { return "Clo"; }
        }

        public string ShortName
        {
            get { return "Clo"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string Time
        {
            get { return "Time"; }
        }

        public string Dim
        {
            get { return "Dim"; }
        }

        public string DimLevel
        {
            get { return "DimLevel"; }
        }
    }
}
