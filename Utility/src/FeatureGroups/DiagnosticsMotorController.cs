namespace Utility
{
    /// <summary>
    /// Fixed names of the DiagnosticsMotorController feature group; each value key reads as its own member name.
    /// </summary>
    public class DiagnosticsMotorController : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiagnosticsMotorController"; }
        }

        public string LongName
        {
            get { return "DiagnosticsMotorController"; }
        }

        public string ShortName
        {
            get { return "DiagnosticsMotorController"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
