namespace NetworkLayout
{
    /// <summary>
    /// A DMX destination. Only the broadcast destination, which reaches every device on the DMX
    /// line, is used.
    /// </summary>
    public class DMXAddress : NetworkAddress
    {
        private DMXAddress()
        {
            IsBroadcastAddress = true;
        }

        /// <summary>
        /// Returns a new instance on every call, so compare with Equals, not by reference.
        /// </summary>
        public static DMXAddress BroadCastAddress
        {
            get { return new DMXAddress(); }
        }

        public override string ToString()
        {
            return Strings.Networks_Drivers_BroadCastAddress;
        }

        public override bool Equals(object obj)
        {
            return obj is DMXAddress;
        }

        public override int GetHashCode()
        {
            return typeof(DMXAddress).GetHashCode();
        }

        public override int CompareTo(object obj)
        {
            return 0;
        }
    }
}
