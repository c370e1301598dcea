/*
 * Routes group operations on network nodes to the communication handler that serves the node's
 * device type, provided that handler implements IGrouping. Each operation resolves the handler and
 * stores it in _grouping, so the latest call decides which handler the fallback in the result
 * handlers uses. Before forwarding a request, the proxy subscribes a private handler to the
 * matching grouping event. When that event fires, the handler unsubscribes itself and re-raises
 * the outcome from this proxy, so callers listen on the proxy rather than on the device-specific
 * handlers.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

namespace CommLayer.InterfaceProxy
{
    public class GroupingProxy
    {
        private readonly ICommunicationManager _commManager;
        /// <summary>
        /// Grouping handler resolved by the latest call that reached handler lookup. It is
        /// overwritten each time and becomes null when that handler did not implement IGrouping.
        /// </summary>
        private IGrouping _grouping;

        public GroupingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public event EventHandler<ResultEventArgs> GroupsQueried;
        public event EventHandler<ResultEventArgs> DeviceAddedToGroup;
        public event EventHandler<ResultEventArgs> DeviceRemovedFromGroup;
        public event EventHandler<ResultEventArgs> GroupRemoved;

        /// <summary>
        /// Returns false for a null node or when the node's handler lacks grouping support;
        /// otherwise the handler decides. As a side effect it sets _grouping, which QueryGroups
        /// then uses.
        /// </summary>
        public bool QueryGroupsAllowed(NetworkNode node)
        {
            if (node == null) return false;

            var handler = _commManager.GetCommunicationHandler(node.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            return _grouping.QueryGroupsAllowed(node);
        }

        public bool QueryGroups(NetworkNode node)
        {
            // Unlike the other operations, an unsupported query throws instead of returning false.
            if (!QueryGroupsAllowed(node)) throw new NotSupportedException(Strings.GroupQuery);
            // Subscribing before sending the request means a result raised synchronously inside
            // QueryGroups still reaches this proxy.
            _grouping.GroupsQueried += HandleGroupsQueried;

            return _grouping.QueryGroups(node);
        }

        public bool AddToNewGroup(NetworkNode network, NetworkNode device, GroupType type)
        {
            // Both nodes must share a device type because one handler, looked up from the device's
            // type, serves the whole request. A mismatch returns false without raising any event.
            if (network.Type != device.Type) return false;
            var handler = _commManager.GetCommunicationHandler(device.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            _grouping.DeviceAddedToGroup += HandleDeviceAddedToGroup;

            return _grouping.AddToNewGroup(network, device, type);
        }

        public bool AddToGroup(NetworkNode device, NetworkNode group)
        {
            if (device.Type != group.Type) return false;
            var handler = _commManager.GetCommunicationHandler(device.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            _grouping.DeviceAddedToGroup += HandleDeviceAddedToGroup;

            return _grouping.AddToGroup(device, group);
        }

        public bool RemoveFromGroup(NetworkNode node, NetworkNode group)
        {
            if (node.Type != group.Type) return false;
            var handler = _commManager.GetCommunicationHandler(node.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            _grouping.DeviceRemovedFromGroup += HandleDeviceRemovedFromGroup;

            return _grouping.RemoveFromGroup(node, group);
        }

        public bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup)
        {
            if (node.Type != originGroup.Type) return false;
            if (originGroup.Type != destinationGroup.Type) return false;
            var handler = _commManager.GetCommunicationHandler(node.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            // A move reports completion through DeviceAddedToGroup, so listeners on the proxy see
            // it as an addition.
            _grouping.DeviceAddedToGroup += HandleDeviceAddedToGroup;

            return _grouping.MoveToGroup(node, originGroup, destinationGroup);
        }

        public bool RemoveGroup(NetworkNode network, NetworkNode group)
        {
            // Null nodes throw here rather than returning false.
            if (network == null || group == null) throw new ArgumentNullException(Strings.NetworkNodeNull);
            if (network.Type != group.Type) return false;

            var handler = _commManager.GetCommunicationHandler(network.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return false;

            _grouping.GroupRemoved += HandleGroupRemoved;

            return _grouping.RemoveGroup(network, group);
        }

        /// <summary>
        /// Forwards the request without subscribing to any event and returns nothing, so callers
        /// get no result. A node whose handler lacks grouping support is ignored silently.
        /// </summary>
        public void ClearGroups(NetworkNode network)
        {
            var handler = _commManager.GetCommunicationHandler(network.Type.ToCommDevice());
            _grouping = handler as IGrouping;
            if (_grouping == null) return;

            _grouping.ClearGroups(network);
        }

        private void HandleGroupsQueried(object sender, ResultEventArgs args)
        {
            // Unsubscribes from the handler that raised this event, falling back to `_grouping`
            // when the sender is not a grouping handler.
            var grouping = sender as IGrouping ?? _grouping;
            // This is null only when the sender is not an IGrouping and a later call has set
            // _grouping to null because its handler lacked grouping support. The result is then
            // dropped and no proxy event fires.
            if (grouping != null)
            {
                // Unsubscribing before re-raising means each subscription made by QueryGroups is
                // consumed by a single result.
                grouping.GroupsQueried -= HandleGroupsQueried;
                OnGroupsQueried(args.Result);
            }
        }

        private void HandleDeviceAddedToGroup(object sender, ResultEventArgs args)
        {
            var grouping = sender as IGrouping ?? _grouping;
            if (grouping != null)
            {
                grouping.DeviceAddedToGroup -= HandleDeviceAddedToGroup;
                OnDeviceAddedToGroup(args.Result);
            }
        }

        private void HandleDeviceRemovedFromGroup(object sender, ResultEventArgs args)
        {
            var grouping = sender as IGrouping ?? _grouping;
            if (grouping != null)
            {
                grouping.DeviceRemovedFromGroup -= HandleDeviceRemovedFromGroup;
                OnDeviceRemovedFromGroup(args.Result);
            }
        }

        private void HandleGroupRemoved(object sender, ResultEventArgs args)
        {
            var grouping = sender as IGrouping ?? _grouping;
            if (grouping != null)
            {
                grouping.GroupRemoved -= HandleGroupRemoved;
                OnGroupRemoved(args.Result);
            }
        }

        /// <summary>
        /// The proxy becomes the sender and the other ResultEventArgs fields are passed as null, so
        /// subscribers receive only the success flag.
        /// </summary>
        private void OnGroupsQueried(bool result)
        {
            GroupsQueried?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void OnDeviceAddedToGroup(bool result)
        {
            DeviceAddedToGroup?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void OnDeviceRemovedFromGroup(bool result)
        {
            DeviceRemovedFromGroup?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void OnGroupRemoved(bool result)
        {
            GroupRemoved?.Invoke(this, new ResultEventArgs(result, null, null));
        }
    }
}
