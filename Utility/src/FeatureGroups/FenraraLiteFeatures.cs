namespace Utility
{
    /// <summary>
    /// Fixed names of the FenraraLite feature group; each value key reads as its own member name.
    /// </summary>
    public class FenraraLiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FenraraLite"; }
        }

        public string LongName
        {
            get { return "FenraraLite"; }
        }

        public string ShortName
        {
            get { return "FenraraLite"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
