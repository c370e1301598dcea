/*
 * Sends a status query to a single bus node and reports the outcome through an event, and keeps
 * four events whose subscriber lists are changed without locks. CheckNetworkStatus maps the send
 * result onto a Result value and raises NetworkStatusCheckDone on the calling thread, after the
 * send returns. Each event accessor uses the same compare-and-swap loop on its backing delegate
 * field. Many threads can subscribe and unsubscribe at once without losing a handler.
 */
using System;
using System.Threading;
using DaliBusAccess;
using DaliCommunicationModule;
using NetworkLayout;
using CommLayerInterface;
using Utility.EventArgs;

internal sealed partial class DaliCommLayer : ICommissioning, IGrouping
{
    /// <summary>
    /// Subscribing and unsubscribing work on immutable delegate lists. Each change builds a new
    /// list and publishes it atomically, so a raise in progress keeps the list it already read.
    /// </summary>
    public event EventHandler<NetworkStatusEventArgs> NetworkStatusCheckDone
    {
        add
        {
            // The field is read once here. Later rounds of the loop take the value that
            // CompareExchange returns, so they do not read the field again.
            EventHandler<NetworkStatusEventArgs> current = networkStatusHandler;
            EventHandler<NetworkStatusEventArgs> original;
            do
            {
                original = current;
                // Combining with a null original yields just the new handler, so the first
                // subscriber needs no special case.
                var combined = (EventHandler<NetworkStatusEventArgs>)Delegate.Combine(original, value);
                // The new list is stored only if the field still holds original. If another thread
                // changed it in between, the returned value differs and the loop retries on that
                // newer list, so neither change is lost.
                current = Interlocked.CompareExchange(ref networkStatusHandler, combined, original);
            }
            while (!ReferenceEquals(current, original));
        }
        remove
        {
            EventHandler<NetworkStatusEventArgs> current = networkStatusHandler;
            EventHandler<NetworkStatusEventArgs> original;
            do
            {
                original = current;
                // Removing a handler that was never added returns the list unchanged. Removing the
                // last one yields null, which the raise method treats as having no subscribers.
                var reduced = (EventHandler<NetworkStatusEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref networkStatusHandler, reduced, original);
            }
            while (!ReferenceEquals(current, original));
        }
    }

    /// <summary>
    /// The result arrives only through NetworkStatusCheckDone. Handlers run before this method
    /// returns.
    /// </summary>
    public void CheckNetworkStatus(NetworkNode node)
    {
        // The cast throws InvalidCastException if the node's address is not a DaliAddress. A null
        // node throws before anything is sent.
        var addr = ((DaliAddress)node.Address).Address;
        var result = _comm.CommandSend(addr, LampCommandList.QueryStatus, (byte)AddressTypes.Individual);

        // Exactly one event is raised per call, whatever the outcome.
        switch (result.Result)
        {
            case CommunicationResult.Collision:
                RaiseNetworkStatusCheckDone(Result.Collision);
                break;

            case CommunicationResult.NoDataAvail:
                RaiseNetworkStatusCheckDone(Result.NoData);
                break;

            case CommunicationResult.Success:
                RaiseNetworkStatusCheckDone(Result.Success);
                break;

            // Any communication result other than the three above, including values added to the
            // enum later, is reported as Failed.
            default:
                RaiseNetworkStatusCheckDone(Result.Failed);
                break;
        }
    }

    private void RaiseNetworkStatusCheckDone(Result result)
    {
        // The null-conditional reads the field once. A handler removed concurrently therefore
        // cannot cause a null dereference, and with no subscribers the result is dropped.
        networkStatusHandler?.Invoke(this, new NetworkStatusEventArgs(result));
    }

    /// <summary>
    /// Fires when the groups were queried.
    /// </summary>
    public event EventHandler<ResultEventArgs> GroupsQueried
    {
        // This uses the same lock-free pattern as NetworkStatusCheckDone, applied to its own
        // field.
        add
        {
            EventHandler<ResultEventArgs> current = groupsQueriedHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var combined = (EventHandler<ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref groupsQueriedHandler, combined, original);
            }
            while (!ReferenceEquals(current, original));
        }
        remove
        {
            EventHandler<ResultEventArgs> current = groupsQueriedHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref groupsQueriedHandler, reduced, original);
            }
            while (!ReferenceEquals(current, original));
        }
    }

    /// <summary>
    /// Fires when a device was added to a group.
    /// </summary>
    public event EventHandler<ResultEventArgs> DeviceAddedToGroup
    {
        // This uses the same lock-free add/remove loop, on deviceAddedToGroupHandler.
        add
        {
            EventHandler<ResultEventArgs> current = deviceAddedToGroupHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var combined = (EventHandler<ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref deviceAddedToGroupHandler, combined, original);
            }
            while (!ReferenceEquals(current, original));
        }
        remove
        {
            EventHandler<ResultEventArgs> current = deviceAddedToGroupHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref deviceAddedToGroupHandler, reduced, original);
            }
            while (!ReferenceEquals(current, original));
        }
    }

    /// <summary>
    /// Fires when a device was removed from a group.
    /// </summary>
    public event EventHandler<ResultEventArgs> DeviceRemovedFromGroup
    {
        // This uses the same lock-free add/remove loop, on deviceRemovedFromGroupHandler.
        add
        {
            EventHandler<ResultEventArgs> current = deviceRemovedFromGroupHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var combined = (EventHandler<ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref deviceRemovedFromGroupHandler, combined, original);
            }
            while (!ReferenceEquals(current, original));
        }
        remove
        {
            EventHandler<ResultEventArgs> current = deviceRemovedFromGroupHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                var reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref deviceRemovedFromGroupHandler, reduced, original);
            }
            while (!ReferenceEquals(current, original));
        }
    }
}
