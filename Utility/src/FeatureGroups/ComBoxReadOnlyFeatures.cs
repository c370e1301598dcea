namespace Utility
{
    /// <summary>
    /// Fixed names of the ComBoxReadOnly feature group; each value key reads as its own member name.
    /// </summary>
    public class ComBoxReadOnlyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "ComBoxReadOnly"; }
        }

        public string LongName
        {
            get { return "ComBoxReadOnly"; }
        }

        public string ShortName
        {
            get { return "ComBoxReadOnly"; }
        }

        public string DeviceInfo
        {
            get { return "DeviceInfo"; }
        }

        public string SwVersion
        {
            get { return "SwVersion"; }
        }

        public string ModemHwSwVersion
        {
            get { return "ModemHwSwVersion"; }
        }

        public string CtcId
        {
            get { return "CtcId"; }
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
