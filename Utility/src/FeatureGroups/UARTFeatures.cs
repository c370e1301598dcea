namespace Utility
{
    /// <summary>
    /// Fixed names of the UART feature group; each value key reads as its own member name.
    /// </summary>
    public class UARTFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "UART"; }
        }

        public string LongName
        {
            get { return "UART"; }
        }

        public string ShortName
        {
            get { return "UART"; }
        }

        public string SlaveAddress
        {
            get { return "SlaveAddress"; }
        }

        public string NumberOfActiveChannels
        {
            get { return "NumberOfActiveChannels"; }
        }

        public string FailureDetectionTimeout
        {
            get { return "FailureDetectionTimeout"; }
        }

        public string ControlProtocol
        {
            get { return "ControlProtocol"; }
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

        public string ChannelOneSettings
        {
            get { return "ChannelOneSettings"; }
        }

        public string ChannelFourSettings
        {
            get { return "ChannelFourSettings"; }
        }

        public string ChannelFiveSettings
        {
            get { return "ChannelFiveSettings"; }
        }

        public string SystemFailureLevel
        {
            get { return "SystemFailureLevel"; }
        }

        public string PoweronLevel
        {
            get { return "PoweronLevel"; }
        }

        public string ChannelAddress
        {
            get { return "ChannelAddress"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string UniDirectionalModbus
        {
            get { return "UniDirectionalModbus"; }
        }

        public string DALIOverUART
        {
            get { return "DALIOverUART"; }
        }

        public string BidirectionalModbus
        {
            get { return "BidirectionalModbus"; }
        }
    }
}
