namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali202 feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali202Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali202"; }
        }

        public string LongName
        {
            get { return "Dali202"; }
        }

        public string ShortName
        {
            get { return "Dali202"; }
        }

        public string EmergencyLevel
        {
            get { return "EmergencyLevel"; }
        }

        public string ProlongTime
        {
            get { return "ProlongTime"; }
        }

        public string FunctionTestInterval
        {
            get { return "FunctionTestInterval"; }
        }

        public string DurationTestInterval
        {
            get { return "DurationTestInterval"; }
        }

        public string TestExecutionTimeout
        {
            get { return "TestExecutionTimeout"; }
        }

        public string LampEmergencyTime
        {
            get { return "LampEmergencyTime"; }
        }

        public string LampTotalOperationTime
        {
            get { return "LampTotalOperationTime"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
