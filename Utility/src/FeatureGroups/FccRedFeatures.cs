namespace Utility
{
    /// <summary>
    /// Fixed names of the FccRed feature group; each value key reads as its own member name.
    /// </summary>
    public class FccRedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FccRed"; }
        }

        public string LongName
        {
            get { return "FccRed"; }
        }

        public string ShortName
        {
            get { return "FccRed"; }
        }

        public string FRTExecutionState
        {
            get { return "FRTExecutionState"; }
        }

        public string FRTTestId
        {
            get { return "FRTTestId"; }
        }

        public string WirelessInterface
        {
            get { return "WirelessInterface"; }
        }

        public string Channel
        {
            get { return "Channel"; }
        }

        public string LightLevel
        {
            get { return "LightLevel"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
