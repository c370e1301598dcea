using System;

namespace NetworkLayout
{
    /// <summary>
    /// The address of a ZigBee zone (group) within a network: the zone id, the network's PAN id and
    /// the kind of group.
    /// </summary>
    public class ZigbeeZoneAddress : ZigbeeAddress
    {
        public ZigbeeZoneAddress(ulong panId, ushort zoneId, Enum type)
        {
            Address = zoneId;
            NetworkAddress = new ZigbeeNetworkAddress(panId);
            Type = type;
        }

        public ZigbeeNetworkAddress NetworkAddress { get; private set; }

        public ushort ZoneId
        {
            get { return (ushort)Address; }
        }

        /// <summary>
        /// The group type (CommLayerInterface.GroupType, which this part cannot reference).
        /// </summary>
        public Enum Type { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ZigbeeZoneAddress;
            return base.Equals(obj) && NetworkAddress.Equals(other.NetworkAddress);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + NetworkAddress.GetHashCode();
        }
    }
}
