namespace Utility
{
    /// <summary>
    /// Fixed names of the OsGlb feature group; each value key reads as its own member name.
    /// </summary>
    public class OsGlbFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "OsGlb"; }
        }

        public string LongName
        {
            get { return "OsGlb"; }
        }

        public string ShortName
        {
            get { return "OsGlb"; }
        }

        public string OccupancySharingEnabled
        {
            get { return "OccupancySharingEnabled"; }
        }

        public string GroupLightBehavior
        {
            get { return "GroupLightBehavior"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
