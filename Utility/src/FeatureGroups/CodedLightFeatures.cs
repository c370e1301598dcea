namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedLight feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedLightFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedLight"; }
        }

        public string LongName
        {
            get { return "CodedLight"; }
        }

        public string ShortName
        {
            get { return "CodedLight"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
