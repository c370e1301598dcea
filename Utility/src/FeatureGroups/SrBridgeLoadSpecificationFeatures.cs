namespace Utility
{
    /// <summary>
    /// Fixed names of the SrBridgeLoadSpecification feature group; each value key reads as its own member name.
    /// </summary>
    public class SrBridgeLoadSpecificationFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SrBridgeLoadSpecification"; }
        }

        public string LongName
        {
            get { return "SrBridgeLoadSpecification"; }
        }

        public string ShortName
        {
            get { return "SrBridgeLoadSpecification"; }
        }

        public string MinimumLampDetectionDimLevelEnabled
        {
            get { return "MinimumLampDetectionDimLevelEnabled"; }
        }
    }
}
