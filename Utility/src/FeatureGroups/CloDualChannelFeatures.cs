namespace Utility
{
    /// <summary>
    /// Fixed names of the CloDualChannel feature group; each value key reads as its own member name.
    /// </summary>
    public class CloDualChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CloDualChannel"; }
        }

        public string LongName
        {
            get { return "CloDualChannel"; }
        }

        public string ShortName
        {
            get { return "CloDualChannel"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string ChannelOneSettings
        {
            get { return "ChannelOneSettings"; }
        }

        public string ChannelTwoSettings
        {
            get { return "ChannelTwoSettings"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
