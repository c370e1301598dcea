// Stands in for the LibUsbDotNet USB library: the device details that a notification carries.
namespace LibUsbDotNet.DeviceNotify.Info
{
    public interface IUsbDeviceNotifyInfo
    {
        int IdVendor { get; }

        int IdProduct { get; }
    }
}
