namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiADiagnosticsLuminaireMaintenance feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiADiagnosticsLuminaireMaintenance : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiADiagnosticsLuminaireMaintenance"; }
        }

        public string LongName
        {
            get { return "DiiADiagnosticsLuminaireMaintenance"; }
        }

        public string ShortName
        {
            get { return "DiiADiagnosticsLuminaireMaintenance"; }
        }

        public string RatedMedianUsefulLightSourceStarts
        {
            get { return "RatedMedianUsefulLightSourceStarts"; }
        }

        public string RatedMedianUsefulLifeOfLuminaire
        {
            get { return "RatedMedianUsefulLifeOfLuminaire"; }
        }

        public string InternalControlGearReferenceTemperature
        {
            get { return "InternalControlGearReferenceTemperature"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
