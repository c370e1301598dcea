namespace Utility
{
    /// <summary>
    /// Fixed names of the MinDimLevel feature group; each value key reads as its own member name.
    /// </summary>
    public class MinDimLevelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "MinDimLevel"; }
        }

        public string LongName
        {
            get { return "MinDimLevel"; }
        }

        public string ShortName
        {
            get { return "MinDimLevel"; }
        }

        public string Value
        {
            get { return "Value"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string PhysicalMinDimLevel
        {
            get { return "PhysicalMinDimLevel"; }
        }
    }
}
