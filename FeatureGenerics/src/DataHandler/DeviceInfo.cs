/*
 * Holds a device's name, version and twelve-NC code; the code setter filters out blank and
 * all-zero values, and the copy constructor goes through that same filter.
 */
namespace FeatureGenerics.DataHandler
{
    public class DeviceInfo
    {
        private string _deviceTwelveNc;
        public DeviceInfo() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="deviceInfo">DeviceInfo to copy</param>
        public DeviceInfo(DeviceInfo deviceInfo)
        {
            DeviceName = deviceInfo.DeviceName;
            DeviceTwelveNc = deviceInfo.DeviceTwelveNc;
            DeviceVersion = deviceInfo.DeviceVersion;
        }

        public string DeviceName { get; set; }
        public string DeviceVersion { get; set; }

        public string DeviceTwelveNc
        {
            get
            {
                return _deviceTwelveNc;
            }
            set
            {
                // Null, empty or twelve zeros leave the stored code unchanged, so assigning ""
                // after "123456789012" keeps "123456789012".
                if (!string.IsNullOrEmpty(value)
                    && value != "000000000000"
                    && _deviceTwelveNc != value)
                    _deviceTwelveNc = value;
            }
        }
    }
}
