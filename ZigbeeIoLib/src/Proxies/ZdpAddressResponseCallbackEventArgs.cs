/*
 * Holds a remote device's IEEE and network addresses with an error code, the result of an address
 * request; readonly fields fix them at construction.
 */
namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for ZdpAddressResponse Callback.
    /// Contains IeeeAddress and NetworkAddress of the remote device.
    /// </summary>
    internal class ZdpAddressResponseCallbackEventArgs : ResultEventArgs
    {
        public readonly ulong IeeeAddressRemoteDevice;
        public readonly ushort NetworkAddressRemoteDevice;

        public ZdpAddressResponseCallbackEventArgs(ulong ieeeAddressRemoteDevice, ushort networkAddressRemoteDevice, Error error) : base(error)
        {
            this.IeeeAddressRemoteDevice = ieeeAddressRemoteDevice;
            this.NetworkAddressRemoteDevice = networkAddressRemoteDevice;
        }

        /// <summary>
        /// Copy constructor: passes e's addresses and error code to the main constructor, so a null
        /// e throws.
        /// </summary>
        public ZdpAddressResponseCallbackEventArgs(ZdpAddressResponseCallbackEventArgs e)
            : this(e.IeeeAddressRemoteDevice, e.NetworkAddressRemoteDevice, e.Errorcode)
        {
        }
    }
}
