namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Class containing node extended information.
    /// </summary>
    internal class NeighborTableEntry : ZigBeeNode
    {
        #region Private fields
        private ushort networkAddress;
        #endregion

        #region Public Interface

		#region properties
        /// <summary>
        /// Gets or sets the network address of the node.
        /// </summary>
        public ushort NetworkAddress
        {
            get { return networkAddress; }
            set { networkAddress = value; }
        }
		#endregion

        /// <summary>
        /// Initializes a new instance of the NeighborTableEntry class.
        /// </summary>
        /// <param name="ieeeAddress">ZigBee node mac address.</param>
        /// <param name="extendedPanId">ZigBee node extended pan id.</param>
        /// <param name="deviceType">ZigBee node device type.</param>
        /// <param name="networkAddress">ZigBee node ZigBee network address.</param>
        public NeighborTableEntry(ulong ieeeAddress, ulong extendedPanId,
            ZigBeeNode.DeviceType deviceType, ushort networkAddress) :
            base(ieeeAddress, extendedPanId, deviceType)
         {
             this.networkAddress = networkAddress;
         }

        /// <summary>
        /// Checks whether the object is an equal neighbor table entry.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if all node fields are equal.</returns>
        public override bool Equals(object obj)
        {
            // Exact type matching keeps a NeighborTableEntry from ever equalling a plain
            // ZigBeeNode.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            NeighborTableEntry other = (NeighborTableEntry)obj;
            if (Devicetype != other.Devicetype)
            {
                return false;
            }
            if (ExtendedPanId != other.ExtendedPanId)
            {
                return false;
            }
            if (IeeeAddress != other.IeeeAddress)
            {
                return false;
            }
            // Unlike the base class, the network address also counts, so one device seen with a
            // new short address is a different entry.
            if (NetworkAddress != other.NetworkAddress)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Generate HashCode
        /// </summary>
        /// <returns>the 32 bit hash code</returns>
        public override int GetHashCode()
        {
            // XOR of the fields matches Equals; entries whose fields are equal always hash the
            // same.
            return Devicetype.GetHashCode() ^
                                   ExtendedPanId.GetHashCode() ^
                                   IeeeAddress.GetHashCode() ^
                                   networkAddress.GetHashCode();
        }

        /// <summary>
        /// representation of node.
        /// </summary>
        /// <returns>Node information in string format.</returns>
        public override string ToString()
        {
            // Unlike the base class, numbers print in decimal under the current culture.
            return string.Format("DeviceType: {0}, ExtendedPanId: {1}, IeeeAddress: {2}, NetworkAddress: {3}",
                                    Devicetype, ExtendedPanId, IeeeAddress, NetworkAddress);
        }
        #endregion
    }
}
