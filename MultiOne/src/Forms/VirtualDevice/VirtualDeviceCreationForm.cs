using DevLayer;

namespace MultiOne.Forms.VirtualDevice
{
    /// <summary>
    /// The dump form on the shared device layer and its communication manager: it scans the DALI
    /// bus, shows the first device found and adds it to the database as a virtual device.
    /// </summary>
    internal class VirtualDeviceCreationForm : DeviceDataDumpForm
    {
        internal VirtualDeviceCreationForm()
            : base(DeviceLayer.GetInstance.CommManager, DeviceLayer.GetInstance)
        {
            Text = "Create virtual device";
        }
    }
}
