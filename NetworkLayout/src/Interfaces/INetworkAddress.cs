using System;

namespace NetworkLayout.Interfaces
{
    /// <summary>
    /// What every network address offers: ordering, the broadcast flag and a change notice.
    /// </summary>
    public interface INetworkAddress : IComparable
    {
        event EventHandler AddressChanged;

        bool IsBroadcastAddress { get; }
    }
}
