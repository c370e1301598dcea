/*
 * A UsbDevice with a settable list of COM port names. The list is null until assigned. Equality
 * defers entirely to the base class, so ComPorts plays no part in it.
 */
using System;
using System.Collections.Generic;

namespace Utility.IO
{
    public class ZigbeeUsbDevice : UsbDevice, IEquatable<ZigbeeUsbDevice>
    {
        public ZigbeeUsbDevice(int vendorId, int productId, string serialNumber, string name) : base(vendorId,
            productId, serialNumber, name)
        {

        }

        public List<string> ComPorts { get; set; }


        public bool Equals(ZigbeeUsbDevice other)
        {
            return base.Equals(other);
        }
    }
}
