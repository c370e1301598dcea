using System.Globalization;

namespace NetworkLayout
{
    /// <summary>
    /// A 64-bit ZigBee address. Equal when of the same class and with the same address value.
    /// </summary>
    public abstract class ZigbeeAddress : NetworkAddress
    {
        private ulong _address;

        public ulong Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    InvokeAddressChanged();
                }
            }
        }

        public override string ToString()
        {
            // 16 hex digits, the same form the network names use.
            return _address.ToString("X16", CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ZigbeeAddress;
            return other != null && other.GetType() == GetType() && other.Address == _address;
        }

        public override int GetHashCode()
        {
            return _address.GetHashCode();
        }

        public override int CompareTo(object obj)
        {
            var other = obj as ZigbeeAddress;
            // Like DaliAddress, anything that is no ZigbeeAddress compares as equal.
            if (other == null)
                return 0;

            return _address.CompareTo(other.Address);
        }
    }
}
