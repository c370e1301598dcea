namespace Utility
{
    /// <summary>
    /// Fixed names of the TxPower feature group; each value key reads as its own member name.
    /// </summary>
    public class TxPowerFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "TxPower"; }
        }

        public string LongName
        {
            get { return "TxPower"; }
        }

        public string ShortName
        {
            get { return "TxPower"; }
        }

        public string TxPower
        {
            get { return "TxPower"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
