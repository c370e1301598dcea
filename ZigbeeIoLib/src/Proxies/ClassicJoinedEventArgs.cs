namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// This contains the extended pan id, the ieee address and the panid, together with the generic result for start of a classic join.
    /// </summary>
    internal class ClassicJoinedEventArgs : ResultEventArgs
    {
        /// <summary>The handle to the connection to use for dongle commands</summary>
        public ConnectionController.ConnectionHandle handle;

        private ulong extPanID;
        private ulong ieeeAddress;
        private ushort panid;

        /// <summary>
        /// Used where only the connection handle is reported; the PAN ids and the IEEE address stay
        /// 0.
        /// </summary>
        public ClassicJoinedEventArgs(ConnectionController.ConnectionHandle handle, Error error)
            : base(error)
        {
            this.handle = handle;
        }

        public ClassicJoinedEventArgs(ulong extPanId, ulong ieeeaddr, ushort panid, Error error)
            : base(error)
        {
            this.extPanID = extPanId;
            this.ieeeAddress = ieeeaddr;
            this.panid = panid;
        }

        public ushort PanId
        {
            get
            {
                return this.panid;
            }
        }
        public ulong ExtPanID
        {
            get
            {
                return this.extPanID;
            }
        }
        public ulong IeeeAddress
        {
            get
            {
                return this.ieeeAddress;
            }
        }
    }
}
