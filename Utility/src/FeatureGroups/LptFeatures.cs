namespace Utility
{
    /// <summary>
    /// Fixed names of the Lpt feature group; each value key reads as its own member name.
    /// </summary>
    public class LptFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Lpt"; }
        }

        public string LongName
        {
            get { return "Lpt"; }
        }

        public string ShortName
        {
            get { return "Lpt"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
