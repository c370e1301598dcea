namespace Utility
{
    /// <summary>
    /// Fixed names of the DloDls feature group; each value key reads as its own member name.
    /// </summary>
    public class DloDlsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DloDls"; }
        }

        public string LongName
        {
            get { return "DloDls"; }
        }

        public string ShortName
        {
            get { return "DloDls"; }
        }

        public string Switching
        {
            get { return "Switching"; }
        }

        public string Override
        {
            get { return "Override"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
