namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsLedSubset2 feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsLedSubset2 : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsLedSubset2"; }
        }

        public string LongName
        {
            get { return "DiagnosticsLedSubset2"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsLedSubset2"; }
        }
    }
}
