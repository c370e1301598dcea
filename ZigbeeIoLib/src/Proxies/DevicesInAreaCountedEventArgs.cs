/*
 * Carries a device count, at most 255 because it is a byte, with the result error code.
 */
namespace ZigbeeIoLib.Proxies
{
    internal class DevicesInAreaCountedEventArgs : ResultEventArgs
    {
        public byte numberOfDevices;
        public DevicesInAreaCountedEventArgs(byte nrOfDevices, Error error)
            : base(error)
        {
            this.numberOfDevices = nrOfDevices;
        }
    }
}
