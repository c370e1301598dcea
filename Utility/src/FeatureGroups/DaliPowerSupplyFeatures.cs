namespace Utility
{
    /// <summary>
    /// Fixed names of the DaliPowerSupply feature group; each value key reads as its own member name.
    /// </summary>
    public class DaliPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DaliPowerSupply"; }
        }

        public string LongName
        {
            get { return "DaliPowerSupply"; }
        }

        public string ShortName
        {
            get { return "DaliPowerSupply"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
