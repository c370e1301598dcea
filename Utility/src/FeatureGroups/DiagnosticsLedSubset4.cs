namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsLedSubset4 feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsLedSubset4 : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsLedSubset4"; }
        }

        public string LongName
        {
            get { return "DiagnosticsLedSubset4"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsLedSubset4"; }
        }
    }
}
