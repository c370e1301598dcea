namespace Utility
{
    /// <summary>
    /// Fixed names of the SrBridgeRelaySwitchedOutput feature group; each value key reads as its own member name.
    /// </summary>
    public class SrBridgeRelaySwitchedOutputFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SrBridgeRelaySwitchedOutput"; }
        }

        public string LongName
        {
            get { return "SrBridgeRelaySwitchedOutput"; }
        }

        public string ShortName
        {
            get { return "SrBridgeRelaySwitchedOutput"; }
        }

        public string RelayBehavior
        {
            get { return "RelayBehavior"; }
        }
    }
}
