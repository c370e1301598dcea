namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsLed feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsLed : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsLed"; }
        }

        public string LongName
        {
            get { return "DiagnosticsLed"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsLed"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
