namespace Utility
{
    /// <summary>
    /// Fixed names of the PowerBox feature group; each value key reads as its own member name.
    /// </summary>
    public class PowerBoxFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "PowerBox"; }
        }

        public string LongName
        {
            get { return "PowerBox"; }
        }

        public string ShortName
        {
            get { return "PowerBox"; }
        }

        public string DeviceInfo
        {
            get { return "DeviceInfo"; }
        }

        public string SwVersion
        {
            get { return "SwVersion"; }
        }

        public string SerialNumber
        {
            get { return "SerialNumber"; }
        }

        public string CommercialDesignationLlc
        {
            get { return "CommercialDesignationLlc"; }
        }

        public string CommercialDesignation10Nc
        {
            get { return "CommercialDesignation10Nc"; }
        }
    }
}
