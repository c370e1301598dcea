using System;
using NetworkLayout.Interfaces;

namespace NetworkLayout
{
    /// <summary>
    /// Base of the addresses a network node can have. Addresses sort with CompareTo, so nodes can
    /// be ordered by address.
    /// </summary>
    public abstract class NetworkAddress : INetworkAddress
    {
        /// <summary>
        /// Highest DALI short address; DALI group addresses follow directly above it.
        /// </summary>
        protected const byte DALI_SHORT_ADDRESS_MAX = 63;

        /// <summary>
        /// Raised when the address value of this object changes.
        /// </summary>
        public event EventHandler AddressChanged;

        /// <summary>
        /// Whether this address reaches every device of the network.
        /// </summary>
        public bool IsBroadcastAddress { get; protected set; }

        public abstract int CompareTo(object obj);

        protected void InvokeAddressChanged()
        {
            EventHandler handler = AddressChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
