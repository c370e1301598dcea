using System;

namespace Utility.IO
{
    /// <summary>
    /// Keeps the list of connected USB devices of one vendor and product number.
    /// </summary>
    public interface IUsbDeviceDetector
    {
        event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceInserted;

        event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceRemoved;

        bool IsUsbDeviceConnected(UsbDevice usbDevice);
    }
}
