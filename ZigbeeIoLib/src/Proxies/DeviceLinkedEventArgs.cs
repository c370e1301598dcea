/*
 * Carries a device's 16-bit network address together with the result error code.
 */
namespace ZigbeeIoLib.Proxies
{
    internal class DeviceLinkedEventArgs : ResultEventArgs
    {
        public ushort networkAddress;
        public DeviceLinkedEventArgs(ushort networkAddress, Error error)
            : base(error)
        {
            this.networkAddress = networkAddress;
        }
    }
}
