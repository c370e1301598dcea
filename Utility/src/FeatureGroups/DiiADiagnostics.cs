namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiADiagnostics feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiADiagnostics : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiADiagnostics"; }
        }

        public string LongName
        {
            get { return "DiiADiagnostics"; }
        }

        public string ShortName
        {
            get { return "DiiADiagnostics"; }
        }
    }
}
