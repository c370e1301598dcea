/*
 * Carries the UsbDevice that was inserted or removed. It is fixed at construction and exposed
 * read-only.
 */
using System;

namespace Utility.IO
{
    public class UsbDeviceInsertedRemovedEventArgs : System.EventArgs
    {
        private readonly UsbDevice _usbDevice;

        public UsbDeviceInsertedRemovedEventArgs(UsbDevice usbDevice)
        {
            _usbDevice = usbDevice;
        }

        public UsbDevice UsbDevice => _usbDevice;
    }
}
