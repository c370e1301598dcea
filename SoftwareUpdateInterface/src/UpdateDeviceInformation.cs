namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Which pieces of a device's update information have been retrieved so far.
    /// </summary>
    public class UpdateDeviceInformation
    {
        public bool DeviceInformation { get; set; }

        public bool DeviceUpdateState { get; set; }

        public bool DeviceFirmwareUpdateId { get; set; }
    }
}
