/*
 * Pairs an IEEE address, kept in the inherited Address, with its PAN identifier; equality and
 * hashing add the PAN to the base checks.
 */
namespace NetworkLayout
{
    public class ZigbeeDeviceAddress : ZigbeeAddress
    {
        public ZigbeeDeviceAddress(ulong panId, ulong ieeeAddress)
        {
            Address = ieeeAddress;
            NetworkAddress = new ZigbeeNetworkAddress(panId);
        }

        public ZigbeeNetworkAddress NetworkAddress { get; private set; }

        public override bool Equals(object obj)
        {
            if (base.Equals(obj))
            {
                var other = obj as ZigbeeDeviceAddress;
                // A base match alone is not enough: obj must also be a device address.
                return other != null && NetworkAddress.Equals(other.NetworkAddress);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + NetworkAddress.GetHashCode();
        }
    }
}
