namespace Utility
{
    /// <summary>
    /// Fixed names of the Fcc feature group; each value key reads as its own member name.
    /// </summary>
    public class FccFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Fcc"; }
        }

        public string LongName
        {
            get { return "Fcc"; }
        }

        public string ShortName
        {
            get { return "Fcc"; }
        }

        public string ZigBeeChannel
        {
            get { return "ZigBeeChannel"; }
        }

        public string TxPower
        {
            get { return "TxPower"; }
        }

        public string TestId
        {
            get { return "TestId"; }
        }

        public string LightLevel
        {
            get { return "LightLevel"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Crc
        {
            get { return "Crc"; }
        }
    }
}
