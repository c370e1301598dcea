/*
 * Exposes group-related events and starts group queries on Zigbee network nodes. The four events
 * keep their handler lists in backing fields that are changed without locks, so subscribers on any
 * thread can attach or detach at any time. QueryGroupsAllowed decides whether a node may be
 * queried, treating coordinator nodes separately from other nodes. QueryGroups checks the node,
 * empties the occupancy and multiway zone collections, then hands the node to a GroupQueryContext
 * whose RebuildOwnerGroups runs on a new named thread, so the call returns before that work
 * finishes.
 */
using System;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using EventArgs = Utility.EventArgs;

namespace ZigbeeCommunicationModule
{
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, IZigbeeExtension, IRevealing
    {
        /// <summary>
        /// Subscribing uses a compare-and-swap loop instead of a lock: it combines the new handler
        /// onto a snapshot and stores the result only if the field still holds that snapshot. If
        /// another thread changed the field in between, CompareExchange returns the newer list,
        /// which differs from previous, so the loop combines onto that list and tries again, and
        /// neither subscription is lost.
        /// </summary>
        public event EventHandler<EventArgs.ResultEventArgs> GroupsQueried
        {
            add
            {
                EventHandler<EventArgs.ResultEventArgs> current = groupsQueriedHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref groupsQueriedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Removing a handler that is not subscribed leaves the list unchanged, so the swap
            // succeeds on the first pass; removing the last handler leaves the field null.
            remove
            {
                EventHandler<EventArgs.ResultEventArgs> current = groupsQueriedHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref groupsQueriedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same lock-free subscribe and unsubscribe loop as GroupsQueried, backed by
        /// deviceAddedToGroupHandler.
        /// </summary>
        public event EventHandler<EventArgs.ResultEventArgs> DeviceAddedToGroup
        {
            add
            {
                EventHandler<EventArgs.ResultEventArgs> current = deviceAddedToGroupHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref deviceAddedToGroupHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<EventArgs.ResultEventArgs> current = deviceAddedToGroupHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref deviceAddedToGroupHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same lock-free loop, backed by deviceRemovedFromGroupHandler.
        /// </summary>
        public event EventHandler<EventArgs.ResultEventArgs> DeviceRemovedFromGroup
        {
            add
            {
                EventHandler<EventArgs.ResultEventArgs> current = deviceRemovedFromGroupHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref deviceRemovedFromGroupHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<EventArgs.ResultEventArgs> current = deviceRemovedFromGroupHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref deviceRemovedFromGroupHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same lock-free loop, backed by groupRemovedHandler.
        /// </summary>
        public event EventHandler<EventArgs.ResultEventArgs> GroupRemoved
        {
            add
            {
                EventHandler<EventArgs.ResultEventArgs> current = groupRemovedHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref groupRemovedHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<EventArgs.ResultEventArgs> current = groupRemovedHandler;
                EventHandler<EventArgs.ResultEventArgs> previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<EventArgs.ResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref groupRemovedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        public bool QueryGroupsAllowed(NetworkNode node)
        {
            // Coordinator nodes take a separate path, so their address type is not checked.
            if (IsCoordinatorNode(node))
            {
                return ValueHelper.yj(4) != 0;
            }
            // Other nodes qualify only when their address is a ZigbeeNetworkAddress.
            return node.Address is ZigbeeNetworkAddress;
        }

        public bool QueryGroups(NetworkNode node)
        {
            // ThreadStart takes no arguments, so the owner and node travel to the worker thread
            // inside this context object.
            var context = new GroupQueryContext();
            context.owner = this;
            context.node = node;
            // Both checks run on the caller's thread, before the zone collections are cleared and
            // before any thread starts.
            ValidateNodeNotNull(context.node, StringResources.yg(18350));
            ValidateNetworkAddress(context.node);
            // The clearing finishes before the worker starts, so nothing the worker adds can be
            // wiped by these two calls.
            _occupancyZones.Clear();
            _multiwayZones.Clear();
            // The method does not wait for the thread, so results arrive later rather than through
            // the return value.
            var thread = new Thread(new ThreadStart(context.RebuildOwnerGroups));
            thread.Name = StringResources.yg(18355);
            thread.Start();
            // The return value comes from ValueHelper.yj(3) and does not depend on how the started
            // thread ends.
            return ValueHelper.yj(3) != 0;
        }
    }
}
