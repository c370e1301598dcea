/*
 * Supplies constant string keys for a dual-channel Lanralin feature: an enable flag, the number of
 * active channels, the channel list, values and current. Each getter returns a fixed literal with
 * no state, so instances are interchangeable and can be read in any order.
 */
using Utility;

namespace Utility
{
    /// <summary>
    /// Same members as LanralinMultiChannelFeatures, but with different strings.
    /// </summary>
    public class LanralinDualChannelFeatures : BaseFeatures, IFeatures
    {
        public string Enabled
        {
            get { return "25684"; }
        }

        public string FeatureId
        {
            get { return "25692"; }
        }

        public string LongName
        {
            get { return "25677"; }
        }

        public string ShortName
        {
            get { return "25494"; }
        }

        public string NumberOfActiveChannels
        {
            get { return "25501"; }
        }

        public string Channels
        {
            get { return "25526"; }
        }

        public string Values
        {
            get { return "25533"; }
        }

        public string Current
        {
            get { return "25510"; }
        }
    }
}
