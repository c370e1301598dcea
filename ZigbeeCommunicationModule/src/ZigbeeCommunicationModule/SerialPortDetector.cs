using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Utility.IO;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Offers the computer's serial ports as the ports a ZigBee dongle may use, plus the file the
    /// environment variable MULTIONE_ZIGBEE_DONGLE names when that file exists (a dongle reached
    /// through a file, as the stand-in dongle is). Ports are read on every call; plugging and
    /// unplugging is not watched, so the inserted and removed events are never raised.
    /// </summary>
    internal sealed class SerialPortDetector : IZigbeeUsbDeviceDetector, IDisposable
    {
        private const string DongleVariable = "MULTIONE_ZIGBEE_DONGLE";

        public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceInserted;

        public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceRemoved;

        public List<string> GetListOfComPortsInUseByConnectedUsbDevices()
        {
            List<string> ports = SerialPort.GetPortNames().ToList();
            string donglePort = Environment.GetEnvironmentVariable(DongleVariable);
            if (!string.IsNullOrEmpty(donglePort) && File.Exists(donglePort))
            {
                ports.Add(donglePort);
            }
            return ports;
        }

        public bool IsComportInUseByUsbDevices(string comPort)
        {
            return GetListOfComPortsInUseByConnectedUsbDevices().Contains(comPort);
        }

        /// <summary>
        /// Ports carry no USB vendor or product id, so no USB device is known as connected.
        /// </summary>
        public bool IsUsbDeviceConnected(UsbDevice usbDevice)
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
