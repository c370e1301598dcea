namespace ZigBee
{
    public enum AddressingMode
    {
        Group,
        Short,
        Long,
        Broadcast
    }

    /// <summary>
    /// The broadcast network addresses.
    /// </summary>
    public enum BroadcastMode : ushort
    {
        AllDevices = 0xFFFF,
        RxOnWhenIdle = 0xFFFD,
        RoutersAndCoordinators = 0xFFFC
    }

    /// <summary>
    /// Destination or source of a ZigBee frame. Two addresses are equal when mode, target and
    /// endpoint are equal; the broadcast radius is not part of the destination.
    /// </summary>
    public class Address
    {
        public Address(AddressingMode addressingMode, ulong target, byte? endpoint)
        {
            AddressingMode = addressingMode;
            Target = target;
            Endpoint = endpoint;
        }

        public AddressingMode AddressingMode { get; private set; }

        /// <summary>
        /// Network address, IEEE address, group id or broadcast address, by AddressingMode.
        /// </summary>
        public ulong Target { get; private set; }

        /// <summary>
        /// Null when the frame goes to the node rather than to one of its endpoints.
        /// </summary>
        public byte? Endpoint { get; private set; }

        /// <summary>
        /// Maximum hops of a broadcast; 0 lets the network use its default.
        /// </summary>
        public byte Radius { get; private set; }

        public static Address Short(ushort networkAddress)
        {
            return new Address(AddressingMode.Short, networkAddress, null);
        }

        public static Address Short(ushort networkAddress, byte endpoint)
        {
            return new Address(AddressingMode.Short, networkAddress, endpoint);
        }

        public static Address Long(ulong ieeeAddress)
        {
            return new Address(AddressingMode.Long, ieeeAddress, null);
        }

        public static Address Group(ushort groupId)
        {
            return new Address(AddressingMode.Group, groupId, null);
        }

        public static Address Broadcast(BroadcastMode mode, byte radius)
        {
            return new Address(AddressingMode.Broadcast, (ushort)mode, null) { Radius = radius };
        }

        public override bool Equals(object obj)
        {
            Address other = obj as Address;
            return other != null && AddressingMode == other.AddressingMode && Target == other.Target && Endpoint == other.Endpoint;
        }

        public override int GetHashCode()
        {
            return AddressingMode.GetHashCode() ^ Target.GetHashCode() ^ Endpoint.GetHashCode();
        }

        public static bool operator ==(Address a, Address b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Address a, Address b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format("{0} 0x{1:X} endpoint {2}", AddressingMode, Target, Endpoint);
        }
    }
}
