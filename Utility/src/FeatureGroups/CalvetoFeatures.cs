namespace Utility
{
    /// <summary>
    /// Fixed names of the Calveto feature group; each value key reads as its own member name.
    /// </summary>
    public class CalvetoFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Calveto"; }
        }

        public string LongName
        {
            get { return "Calveto"; }
        }

        public string ShortName
        {
            get { return "Calveto"; }
        }

        public string Value
        {
            get { return "Value"; }
        }
    }
}
