namespace Utility
{
    /// <summary>
    /// Fixed names of the DeviceInfo feature group; each value key reads as its own member name.
    /// </summary>
    public class DeviceInfoFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DeviceInfo"; }
        }

        public string LongName
        {
            get { return "DeviceInfo"; }
        }

        public string ShortName
        {
            get { return "DeviceInfo"; }
        }

        public string OrderCode
        {
            get { return "OrderCode"; }
        }

        public string LedReferenceBinCode
        {
            get { return "LedReferenceBinCode"; }
        }

        public string LedColorCode
        {
            get { return "LedColorCode"; }
        }

        public string LedBinCode
        {
            get { return "LedBinCode"; }
        }

        public string DeviceModel
        {
            get { return "DeviceModel"; }
        }

        public string DeviceLabel
        {
            get { return "DeviceLabel"; }
        }
    }
}
