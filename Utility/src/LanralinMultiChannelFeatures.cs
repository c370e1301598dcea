using Utility;

namespace Utility
{
    /// <summary>
    /// Fixed names for the multi-channel LANRALIN feature: a channel count, the channel list and a
    /// current per channel.
    /// </summary>
    public class LanralinMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string Enabled
        {
            get { return "25818"; }
        }

        public string FeatureId
        {
            get { return "25794"; }
        }

        public string LongName
        {
            get { return "25842"; }
        }

        public string ShortName
        {
            get { return "25626"; }
        }

        public string NumberOfActiveChannels
        {
            get { return "25603"; }
        }

        public string Channels
        {
            get { return "25660"; }
        }

        public string Values
        {
            get { return "25635"; }
        }

        public string Current
        {
            get { return "25644"; }
        }
    }
}
