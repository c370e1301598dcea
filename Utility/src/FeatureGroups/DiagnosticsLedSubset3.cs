namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsLedSubset3 feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsLedSubset3 : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsLedSubset3"; }
        }

        public string LongName
        {
            get { return "DiagnosticsLedSubset3"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsLedSubset3"; }
        }
    }
}
