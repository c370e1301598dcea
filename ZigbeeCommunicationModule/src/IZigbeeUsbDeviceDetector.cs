using System.Collections.Generic;
using Utility.IO;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Tells which serial ports the connected ZigBee USB dongles use.
    /// </summary>
    internal interface IZigbeeUsbDeviceDetector : IUsbDeviceDetector
    {
        List<string> GetListOfComPortsInUseByConnectedUsbDevices();

        bool IsComportInUseByUsbDevices(string comPort);
    }
}
