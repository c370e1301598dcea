using System;
using System.Collections.Generic;

namespace Utility.IO
{
    /// <summary>
    /// Watches one USB device by vendor and product number.
    /// </summary>
    public interface IUsbDetector : IDisposable
    {
        event EventHandler UsbDeviceInserted;

        event EventHandler UsbDeviceRemoved;

        List<string> GetComPortsForUsbDevice();

        bool IsConnected();

        bool ComportMatchesDevice(string port);
    }
}
