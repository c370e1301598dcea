namespace Utility
{
    /// <summary>
    /// Fixed names of the Diagnostics feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Diagnostics"; }
        }

        public string LongName
        {
            get { return "Diagnostics"; }
        }

        public string ShortName
        {
            get { return "Diagnostics"; }
        }
    }
}
