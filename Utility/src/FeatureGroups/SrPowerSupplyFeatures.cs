namespace Utility
{
    /// <summary>
    /// Fixed names of the SrPowerSupply feature group; each value key reads as its own member name.
    /// </summary>
    public class SrPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SrPowerSupply"; }
        }

        public string LongName
        {
            get { return "SrPowerSupply"; }
        }

        public string ShortName
        {
            get { return "SrPowerSupply"; }
        }

        public string SrPsuCurrentSelect
        {
            get { return "SrPsuCurrentSelect"; }
        }

        public string SrPsuAutoDisable
        {
            get { return "SrPsuAutoDisable"; }
        }

        public string SrPsuHeartBeat
        {
            get { return "SrPsuHeartBeat"; }
        }

        public string SrPsuLastGasp
        {
            get { return "SrPsuLastGasp"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
