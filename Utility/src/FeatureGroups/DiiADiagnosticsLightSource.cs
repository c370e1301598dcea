namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiADiagnosticsLightSource feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiADiagnosticsLightSource : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiADiagnosticsLightSource"; }
        }

        public string LongName
        {
            get { return "DiiADiagnosticsLightSource"; }
        }

        public string ShortName
        {
            get { return "DiiADiagnosticsLightSource"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
