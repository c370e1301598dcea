namespace Utility
{
    /// <summary>
    /// Fixed names of the SoftwareUpdate feature group; each value key reads as its own member name.
    /// </summary>
    public class SoftwareUpdateFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "SoftwareUpdate"; }
        }

        public string LongName
        {
            get { return "SoftwareUpdate"; }
        }

        public string ShortName
        {
            get { return "SoftwareUpdate"; }
        }

        public string DeviceUpdateState
        {
            get { return "DeviceUpdateState"; }
        }

        public string Version
        {
            get { return "Version"; }
        }

        public string PagesState
        {
            get { return "PagesState"; }
        }

        public string Page
        {
            get { return "Page"; }
        }

        public string DeviceInformation
        {
            get { return "DeviceInformation"; }
        }

        public string DeviceFirmwareUpdateId
        {
            get { return "DeviceFirmwareUpdateId"; }
        }

        public string EnableWrite
        {
            get { return "EnableWrite"; }
        }

        public string EnableUpdate
        {
            get { return "EnableUpdate"; }
        }
    }
}
