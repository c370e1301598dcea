namespace Utility
{
    /// <summary>
    /// Fixed names of the SrBridgeZtvOutput feature group; each value key reads as its own member name.
    /// </summary>
    public class SrBridgeZtvOutputFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SrBridgeZtvOutput"; }
        }

        public string LongName
        {
            get { return "SrBridgeZtvOutput"; }
        }

        public string ShortName
        {
            get { return "SrBridgeZtvOutput"; }
        }

        public string ZtvCurveSelection
        {
            get { return "ZtvCurveSelection"; }
        }

        public string UserSpecifiedCurves
        {
            get { return "UserSpecifiedCurves"; }
        }
    }
}
