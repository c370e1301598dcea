/*
 * Group-membership operations for DALI-addressed nodes. Each public method validates the nodes it
 * is given, sends the add or remove command through the private helpers, and then mirrors a
 * successful result in the local node hierarchy with AddNode or RemoveNode. Outcomes are reported
 * through the Raise methods. Removing a whole group runs on a separate thread, so its final result
 * arrives only through the GroupRemoved event. Group numbers and internal group addresses differ
 * by a fixed offset, and the two static helpers convert between them.
 */
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using Utility.EventArgs;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    public event EventHandler<ResultEventArgs> GroupRemoved
    {
        add
        {
            // Lock-free subscription: read the current delegate, build the combined one, and store
            // it only if the field still holds what was read; otherwise retry with the newer value
            // so no concurrent subscription is lost.
            EventHandler<ResultEventArgs> current = groupRemovedHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref groupRemovedHandler, combined, original);
            }
            while (current != original);
        }
        remove
        {
            // Same compare-and-swap retry as add, using Delegate.Remove so concurrent
            // unsubscriptions do not overwrite each other.
            EventHandler<ResultEventArgs> current = groupRemovedHandler;
            EventHandler<ResultEventArgs> original;
            do
            {
                original = current;
                EventHandler<ResultEventArgs> reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref groupRemovedHandler, reduced, original);
            }
            while (current != original);
        }
    }

    public bool QueryGroupsAllowed(NetworkNode node)
    {
        return IsDaliAddressedNode(node);
    }

    public bool QueryGroups(NetworkNode node)
    {
        if (!QueryGroupsAllowed(node))
            return false;

        // The queried event is raised with the membership result even when that result is false.
        bool res = AssignGroupMembership(node);
        RaiseGroupsQueried(res);
        return res;
    }

    public bool AddToNewGroup(NetworkNode network, NetworkNode node, GroupType type)
    {
        if (!IsDaliAddressedNode(node) || !IsDaliAddressedNode(network) || !IsDeviceNode(node))
            return false;

        int groupNumber;
        // A group number must be found first, and then its group node under the network; if either
        // step fails, false is returned before any command is sent.
        if (!TryFindGroupNumber(out groupNumber))
            return false;

        NetworkNode newGroup = FindNodeInGroup(network, groupNumber);
        if (newGroup == null)
            return false;

        // The local hierarchy gains the node only after the device command succeeds, so a failed
        // command leaves the group node unchanged.
        bool res = AddDeviceToGroup(node.Address as DaliAddress, newGroup.Address as DaliAddress);
        if (res)
            newGroup.AddNode(node);

        RaiseDeviceAddedToGroup(res);

        return true;
    }

    public bool AddToGroup(NetworkNode node, NetworkNode group)
    {
        if (!IsDaliAddressedNode(node) || !IsDaliAddressedNode(group))
            return false;

        if (!IsDeviceNode(node) || !HasValidDaliAddress(group))
            return false;

        bool res = AddDeviceToGroup(node.Address as DaliAddress, group.Address as DaliAddress);
        if (res)
            group.AddNode(node);

        RaiseDeviceAddedToGroup(res);

        return res;
    }

    public bool RemoveFromGroup(NetworkNode node, NetworkNode group)
    {
        if (!IsDaliAddressedNode(node) || !IsDeviceNode(node) || !IsDaliAddressedNode(group))
            return false;

        if (!HasValidDaliAddress(group))
            return false;

        // Only a node already listed as a member can be removed, so no command is sent for a
        // non-member.
        if (!group.Nodes.Contains(node))
            return false;

        bool res = RemoveDeviceFromGroup(node.Address as DaliAddress, group.Address as DaliAddress);
        if (res)
            group.RemoveNode(node);

        RaiseDeviceRemovedFromGroup(res);

        return true;
    }

    public bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup)
    {
        if (!IsDaliAddressedNode(node) || !IsDaliAddressedNode(originGroup) || !IsDaliAddressedNode(destinationGroup))
            return false;

        if (!IsDeviceNode(node) || !HasValidDaliAddress(originGroup) || !HasValidDaliAddress(destinationGroup))
            return false;

        // moving from a group to itself is irrelevant
        if (GetDeviceAddress(originGroup) == GetDeviceAddress(destinationGroup))
            return false;

        if (!originGroup.Nodes.Contains(node) || destinationGroup.Nodes.Contains(node))
            return false;

        // Removal from the origin runs first and must succeed before anything is added. If the
        // later add fails, the node is already out of the origin group both on the bus and
        // locally, and the added event reports false.
        if (!RemoveDeviceFromGroup(node.Address as DaliAddress, originGroup.Address as DaliAddress))
            return false;

        originGroup.RemoveNode(node);

        bool res = AddDeviceToGroup(node.Address as DaliAddress, destinationGroup.Address as DaliAddress);
        if (res)
            destinationGroup.AddNode(node);

        RaiseDeviceAddedToGroup(res);

        return res;
    }

    public bool RemoveGroup(NetworkNode network, NetworkNode group)
    {
        if (!IsDaliAddressedNode(network) || !IsDaliAddressedNode(group))
            return false;

        if (!HasValidDaliAddress(group))
            return false;

        if (!network.Groups.Contains(group))
            return false;

        // An empty group is rejected, and so is any group with a member that is not a device or
        // lacks a DaliAddress; in those cases nothing is sent.
        if (!group.Nodes.Any())
            return false;

        // create devices' list from the passed values in order to iterate through it safely in a separate thread
        List<DeviceNode> devices = new List<DeviceNode>();
        bool res = true;
        foreach (NetworkNode node in group.Nodes)
        {
            DeviceNode device = node as DeviceNode;
            // any node that is not a device means that the whole group cannot be removed
            if (!IsDeviceNode(device))
            {
                res = false;
                break;
            }

            if (device != null && device.Address as DaliAddress == null)
            {
                res = false;
                break;
            }

            devices.Add(device);
        }

        if (!res)
            return false;

        // Returns true as soon as the thread starts; whether each device was actually removed is
        // reported later through GroupRemoved.
        System.Threading.Thread t = new System.Threading.Thread(() =>
        {
            RemoveGroupInternal(group, devices);
        });
        t.Start();

        return res;
    }

    public void ClearGroups(NetworkNode network)
    {
    }

    #region Internal Methods

    /// <summary>
    /// Adds the fixed offset to a group number; the byte cast wraps if the sum exceeds 255.
    /// GetFromInternalGroupAddress is its inverse: with offset k, group 3 maps to k+3 and back to
    /// 3.
    /// </summary>
    internal static byte GetInternalGroupAddress(int groupNumber)
    {
        return (byte)(ConstantTable.td(14) + groupNumber);
    }

    internal static int GetFromInternalGroupAddress(byte shortAddress)
    {
        return shortAddress - ConstantTable.td(14);
    }

    private void RemoveGroupInternal(NetworkNode group, IEnumerable<DeviceNode> devices)
    {
        bool res = true;
        DaliAddress da;
        if ((da = group.Address as DaliAddress) != null)
        {
            // The group's own address is converted back to a group number, which is then sent with
            // each member's short address.
            int groupNumber = GetFromInternalGroupAddress(da.Address);
            foreach (DeviceNode node in devices)
            {
                DaliAddress shortAddress;

                if ((shortAddress = node.Address as DaliAddress) == null)
                    continue;

                // A device whose address text equals "LightDevice" gets no command and makes the
                // overall result false, though the loop still goes on to the other devices.
                if (shortAddress.ToString() == "LightDevice")
                {
                    res = false;
                    continue;
                }

                var cdt = _comm.RemoveFromGroup(shortAddress.Address, groupNumber);
                bool removed = cdt.Result == CommunicationResult.OK;
                // The result is the AND of every attempt, so a single failure reports false even
                // when the other devices were removed.
                res &= removed;

                // remove the node from the group's hierarchy only if the operation was successful
                if (removed)
                    group.RemoveNode(node);
            }
        }
        // Raised even when the group has no DaliAddress; in that case no commands are sent and the
        // result stays true.
        RaiseGroupRemoved(res);
    }

    #endregion
}
