namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiADiagnosticsControlGear feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiADiagnosticsControlGear : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiADiagnosticsControlGear"; }
        }

        public string LongName
        {
            get { return "DiiADiagnosticsControlGear"; }
        }

        public string ShortName
        {
            get { return "DiiADiagnosticsControlGear"; }
        }
    }
}
