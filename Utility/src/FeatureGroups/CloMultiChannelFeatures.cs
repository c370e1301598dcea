namespace Utility
{
    /// <summary>
    /// Fixed names of the CloMultiChannel feature group; each value key reads as its own member name.
    /// </summary>
    public class CloMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CloMultiChannel"; }
        }

        public string LongName
        {
            get { return "CloMultiChannel"; }
        }

        public string ShortName
        {
            get { return "CloMultiChannel"; }
        }

        public string NumberOfActiveChannels
        {
            get { return "NumberOfActiveChannels"; }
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

        public string ChannelThreeSettings
        {
            get { return "ChannelThreeSettings"; }
        }

        public string ChannelSixSettings
        {
            get { return "ChannelSixSettings"; }
        }

        public string ChannelFourSettings
        {
            get { return "ChannelFourSettings"; }
        }

        public string ChannelFiveSettings
        {
            get { return "ChannelFiveSettings"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string WorkingHours
        {
            get { return "WorkingHours"; }
        }

        public string DimLevel
        {
            get { return "DimLevel"; }
        }

        public string SetScriptSetDevice
        {
            get { return "SetScriptSetDevice"; }
        }

        public string GetScriptStoreBurnin
        {
            get { return "GetScriptStoreBurnin"; }
        }
    }
}
