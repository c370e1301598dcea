namespace Utility
{
    /// <summary>
    /// Fixed names of the WorkingHours feature group; each value key reads as its own member name.
    /// </summary>
    public class WorkingHoursFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "WorkingHours"; }
        }

        public string LongName
        {
            get { return "WorkingHours"; }
        }

        public string ShortName
        {
            get { return "WorkingHours"; }
        }

        public string Value
        {
            get { return "Value"; }
        }
    }
}
