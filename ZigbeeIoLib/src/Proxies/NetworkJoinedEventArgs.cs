using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for Network joined Event.
    /// Contains handle to the connection
    /// </summary>
    internal class NetworkJoinedEventArgs : ResultEventArgs
	{
		/// <summary>
		/// The handle the join result refers to; it is passed through without a check.
		/// </summary>
		public ConnectionHandle handle;
        public NetworkJoinedEventArgs(ConnectionHandle handle, Error error) : base(error)
		{
			this.handle = handle;
		}
    }
}
