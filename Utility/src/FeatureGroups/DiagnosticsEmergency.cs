namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsEmergency feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsEmergency : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsEmergency"; }
        }

        public string LongName
        {
            get { return "DiagnosticsEmergency"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsEmergency"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
