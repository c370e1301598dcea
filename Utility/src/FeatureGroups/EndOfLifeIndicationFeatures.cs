namespace Utility
{
    /// <summary>
    /// Fixed names of the Eol feature group; each value key reads as its own member name.
    /// </summary>
    public class EndOfLifeIndicationFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Eol"; }
        }

        public string LongName
        {
            get { return "Eol"; }
        }

        public string ShortName
        {
            get { return "Eol"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Value
        {
            get { return "Value"; }
        }
    }
}
