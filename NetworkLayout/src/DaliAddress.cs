using System;
using System.Globalization;
using NetworkLayout.Interfaces;

namespace NetworkLayout
{
    /// <summary>
    /// Wrapper for a DALI device address. Equality, hashing and ordering use only the byte address.
    /// </summary>
    public class DaliAddress : NetworkAddress
    {
        /// <summary>
        /// BroadCast commands are sterted with this address.
        /// </summary>
        private const byte BROADCAST_ADDRESS = 255;

        private byte _shortAddress = BROADCAST_ADDRESS;

        /// <summary>
        /// Gets the broad cast short address.
        /// </summary>
        /// <value>The broad cast address.</value>
        public static DaliAddress BroadCastAddress
        {
            // Returns a new instance on every call, so compare with Equals, not by reference.
            get { return new DaliAddress(BROADCAST_ADDRESS); }
        }

        /// <summary>
        /// Gets the group address offset.
        /// </summary>
        /// <value>The group address offset.</value>
        public static DaliAddress GroupAddressOffset
        {
            // This is the first byte above the short-address range. Group numbers count from here,
            // so this value displays as group 0.
            get { return new DaliAddress(DALI_SHORT_ADDRESS_MAX + 1); }
        }

        /// <summary>
        /// Gets or sets the address of the device.
        /// </summary>
        /// <value>The address.</value>
        public byte Address
        {
            set
            {
                if (_shortAddress != value)
                {
                    _shortAddress = value;
                    // The broadcast flag is updated before the change notification so handlers see
                    // a consistent state. Assigning the same value raises nothing.
                    IsBroadcastAddress = _shortAddress == BROADCAST_ADDRESS;
                    this.InvokeAddressChanged();
                }
            }
            get { return _shortAddress; }
        }

        #region Constructor

        /// <summary>
        /// Construct a new device address with the given 6-bit address.
        /// </summary>
        public DaliAddress(byte shortAddress)
        {
            _shortAddress = shortAddress;
            IsBroadcastAddress = _shortAddress == BROADCAST_ADDRESS;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // Broadcast must be tested first, because 255 is also above the short-address maximum
            // and would otherwise display as a group.
            if (_shortAddress == BROADCAST_ADDRESS)
                return Strings.Networks_Drivers_BroadCastAddress;

            // Values above the short range are groups numbered from zero, so offset + 3 displays
            // as group 3.
            if (_shortAddress > DALI_SHORT_ADDRESS_MAX)
                return Strings.Networks_Drivers_GroupAddress + Convert.ToInt32(_shortAddress - (DALI_SHORT_ADDRESS_MAX + 1));

            return _shortAddress.ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DaliAddress;
            return (other != null && other.Address == _shortAddress);
        }

        public override int GetHashCode()
        {
            // Uses only Address, matching Equals, so equal addresses hash alike.
            var ret = 133;
            ret = ret*333 + Address;
            return ret;
        }

        public override int CompareTo(object obj)
        {
            var other = obj as DaliAddress;
            // A null or non-DaliAddress argument compares as equal rather than throwing.
            if (other == null)
                return 0;

            if(_shortAddress == other.Address)
                return 0;

            //Wenn es sich um die Broadcast Adresse handelt, dann soll diese am Anfang im BindingSource stehen.
            if (other.Address == BROADCAST_ADDRESS)
                return 1;
            if (_shortAddress == BROADCAST_ADDRESS)
                return -1;

            // The remaining addresses sort numerically, so group addresses follow all short
            // addresses.
            if (_shortAddress < other.Address)
                return -1;
            if (_shortAddress > other.Address)
                return 1;

            return 0;
        }

        #endregion
    }
}
