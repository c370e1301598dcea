namespace Utility
{
    /// <summary>
    /// Fixed names of the DtlLock feature group; each value key reads as its own member name.
    /// </summary>
    public class DtlLock : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DtlLock"; }
        }

        public string LongName
        {
            get { return "DtlLock"; }
        }

        public string ShortName
        {
            get { return "DtlLock"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
