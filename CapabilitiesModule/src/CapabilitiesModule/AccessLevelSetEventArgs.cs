namespace CapabilitiesModule
{
    using System;
    using NetworkLayout;

    /// <summary>
    /// The node whose access level was set or reset.
    /// </summary>
    public class AccessLevelSetEventArgs : EventArgs
    {
        public AccessLevelSetEventArgs(NetworkNode networkNode)
        {
            NetworkNode = networkNode;
        }

        public NetworkNode NetworkNode { get; }
    }
}
