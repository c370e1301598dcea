/*
 * Carries one button-link result: a device's IEEE and network addresses, whether button linking
 * has stopped, and the error code held by ResultEventArgs.
 */
namespace ZigbeeIoLib.Proxies
{
    internal class DeviceButtonLinkedExtEventArgs : ResultEventArgs
    {
        public ulong ieeeAddress;
        public ushort networkAddress;
        public bool buttonLinkStopped;

        public DeviceButtonLinkedExtEventArgs(ulong ieeeAddress, ushort networkAddress, bool buttonLinkStopped, Error error)
            : base(error)
        {
            this.ieeeAddress = ieeeAddress;
            this.networkAddress = networkAddress;
            this.buttonLinkStopped = buttonLinkStopped;
        }
    }
}
