using System;
using System.Globalization;

namespace NetworkLayout
{
    /// <summary>
    /// Builds the address of a command target from its kind and its text.
    /// </summary>
    public static class NetworkAddressFactory
    {
        /// <summary>
        /// A short address is its number (0 to 63), a group address the group number (0 to 15);
        /// the broadcast address needs no text.
        /// </summary>
        /// <exception cref="NotSupportedException">for networks without DALI addresses</exception>
        public static NetworkAddress Create(ProtocolType type, AddressType addressType, string address)
        {
            switch (type)
            {
                case ProtocolType.Zigbee:
                case ProtocolType.Nfc:
                case ProtocolType.BluetoothLowEnergyLight:
                    throw new NotSupportedException(type.ToString());
            }

            switch (addressType)
            {
                case AddressType.Short:
                    return new DaliAddress(byte.Parse(address, CultureInfo.InvariantCulture));
                case AddressType.Group:
                    return new DaliAddress((byte)(DaliAddress.GroupAddressOffset.Address + byte.Parse(address, CultureInfo.InvariantCulture)));
                case AddressType.Broadcast:
                    return DaliAddress.BroadCastAddress;
                default:
                    throw new ArgumentOutOfRangeException("addressType");
            }
        }
    }
}
