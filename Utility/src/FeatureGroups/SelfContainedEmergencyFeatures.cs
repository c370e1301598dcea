namespace Utility
{
    /// <summary>
    /// Fixed names of the SelfContainedEmergency feature group; each value key reads as its own member name.
    /// </summary>
    public class SelfContainedEmergencyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SelfContainedEmergency"; }
        }

        public string LongName
        {
            get { return "SelfContainedEmergency"; }
        }

        public string ShortName
        {
            get { return "SelfContainedEmergency"; }
        }

        public string EmBatteryCapacity
        {
            get { return "EmBatteryCapacity"; }
        }

        public string EmBatteryType
        {
            get { return "EmBatteryType"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string EmSelfTestMode
        {
            get { return "EmSelfTestMode"; }
        }

        public string EmRegion
        {
            get { return "EmRegion"; }
        }

        public string EmOutputPowerPct
        {
            get { return "EmOutputPowerPct"; }
        }

        public string EmFunctionTestInterval
        {
            get { return "EmFunctionTestInterval"; }
        }

        public string EmDurationTestInterval
        {
            get { return "EmDurationTestInterval"; }
        }

        public string EmDurationTestAcceptTime
        {
            get { return "EmDurationTestAcceptTime"; }
        }
    }
}
