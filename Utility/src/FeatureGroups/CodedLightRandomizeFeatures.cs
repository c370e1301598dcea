namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedLightRandomize feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedLightRandomizeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedLightRandomize"; }
        }

        public string LongName
        {
            get { return "CodedLightRandomize"; }
        }

        public string ShortName
        {
            get { return "CodedLightRandomize"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
