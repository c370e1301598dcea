namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsLedSubset1 feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsLedSubset1 : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsLedSubset1"; }
        }

        public string LongName
        {
            get { return "DiagnosticsLedSubset1"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsLedSubset1"; }
        }
    }
}
