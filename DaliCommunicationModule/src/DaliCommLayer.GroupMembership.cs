/*
 * Keeps a network tree's group nodes in step with the group memberships the devices report, and
 * sends add or remove group commands. AssignGroupMembership queries each device node under a root
 * for two bytes and maps their sixteen bits onto sixteen fresh group nodes from CreateGroupNodes.
 * It then replaces the root's groups with those nodes while the root's events are suspended. Group
 * nodes carry an internal address from GetInternalGroupAddress, and the add, remove and lookup
 * helpers turn it back into a group number with GetFromInternalGroupAddress. Lock-free event
 * accessors and raise helpers report results to subscribers.
 */
using DaliCommunicationModule;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Utility;
using Utility.EventArgs;
using Interfaces = CommLayerInterface;

internal sealed partial class DaliCommLayer : Interfaces.ICommissioning, Interfaces.ICommunicationInterface, Interfaces.ICommHandler, IDisposable, Interfaces.ISniffer, Interfaces.ICommInitialization, Interfaces.IAddressing, Interfaces.IDaliDiscover, Interfaces.IDaliSettings, Interfaces.IGrouping, Interfaces.INodeProperties, Interfaces.IRevealing
{
	/// <summary>
	/// Subscribing and unsubscribing use a compare-and-swap loop instead of a lock. The new
	/// delegate list is built from a snapshot and stored only if the field still holds that
	/// snapshot; otherwise the loop retries with the value another thread wrote.
	/// </summary>
	public event EventHandler<EventArgs> NodePropertiesChanged
	{
		add
		{
			EventHandler<EventArgs> current = nodePropertiesChanged;
			EventHandler<EventArgs> previous;
			do
			{
				previous = current;
				EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref nodePropertiesChanged, combined, previous);
			}
			while (current != previous);
		}
		remove
		{
			EventHandler<EventArgs> current = nodePropertiesChanged;
			EventHandler<EventArgs> previous;
			do
			{
				previous = current;
				EventHandler<EventArgs> reduced = (EventHandler<EventArgs>)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref nodePropertiesChanged, reduced, previous);
			}
			while (current != previous);
		}
	}

	/// <summary>
	/// Returns false if any query failed, but keeps going so the other devices are still read.
	/// </summary>
	private bool AssignGroupMembership(NetworkNode rootNode)
	{
		bool result = true;
		rootNode.SuspendEvents();
		// Every run starts from sixteen empty group nodes, so groups are rebuilt from device
		// replies rather than merged with the old ones.
		Dictionary<int, NetworkNode> temporaryGroups = CreateGroupNodes();
		foreach (var node in rootNode.Nodes)
		{
			if (node is DeviceNode)
			{
				byte parameter = 0;
				byte deviceShortAddress = ((DaliAddress)node.Address).Address;
				// Byte 0 holds groups 0 to 7 and byte 1 holds groups 8 to 15. A byte whose query
				// fails stays 0 and adds no memberships.
				byte[] groupBits = new byte[2];

				CommunicationData status = _comm.CommandSend(deviceShortAddress, ConstantTable.td(19), parameter);
				if (status.Result == CommunicationResult.Success)
					groupBits[0] = status.Data[0];
				result &= status.Result == CommunicationResult.Success;

				status = _comm.CommandSend(deviceShortAddress, ConstantTable.td(20), parameter);
				if (status.Result == CommunicationResult.Success)
					groupBits[1] = status.Data[0];
				result &= status.Result == CommunicationResult.Success;

				int groupStart = 0;
				// BitArray yields the bits of byte 0 lowest first, then those of byte 1, so the
				// bit index is the group number. For example, bytes 0x05 and 0x01 put the device
				// in groups 0, 2 and 8.
				BitArray bitArray = new BitArray(groupBits);
				foreach (bool isSet in bitArray)
				{
					if (isSet)
						temporaryGroups[groupStart].AddNode(node);

					groupStart += 1;
				}
			}
			// On cancellation the loop stops after the current node, and the groups gathered so
			// far still replace the root's groups below.
			if (_cancellationToken.IsCancellationRequested) break;
		}
		// All sixteen groups are added back, including empty ones.
		rootNode.ClearGroups();
		foreach (NetworkNode group in temporaryGroups.Values)
			rootNode.AddGroup(group);
		rootNode.ResumeEvents();
		return result;
	}

	private Dictionary<int, NetworkNode> CreateGroupNodes()
	{
		Dictionary<int, NetworkNode> result = new Dictionary<int, NetworkNode>();

		for (int i = 0; i < 16; i++)
			result.Add(i, new NetworkNode(NetworkLayout.ProtocolType.Dali) { Address = new DaliAddress(GetInternalGroupAddress(i)), Name = "Group " + i });

		return result;
	}

	/// <summary>
	/// Matches by address, not by name. Groups whose address is not a DaliAddress are skipped, and
	/// null means no group has that number.
	/// </summary>
	private NetworkNode FindNodeInGroup(NetworkNode network, int groupNumber)
	{
		foreach (NetworkNode node in network.Groups)
		{
			DaliAddress groupAddress = node.Address as DaliAddress;
			if (groupAddress != null && groupAddress.Address == GetInternalGroupAddress(groupNumber))
				return node;
		}

		return null;
	}

	private bool AddDeviceToGroup(DaliAddress deviceAddress, DaliAddress groupAddress)
	{
		byte deviceShortAddress = deviceAddress.Address;
		byte groupShortAddress = groupAddress.Address;
		// The group node's internal address is turned back into the group number that the add
		// command takes.
		int groupNumber = GetFromInternalGroupAddress(groupShortAddress);
		CommunicationData result = _comm.AddToGroup(deviceShortAddress, groupNumber);
		return result.Result == CommunicationResult.Success;
	}

	private bool RemoveDeviceFromGroup(DaliAddress deviceAddress, DaliAddress groupAddress)
	{
		byte deviceShortAddress = deviceAddress.Address;
		byte groupShortAddress = groupAddress.Address;
		// Same conversion as in AddDeviceToGroup; only a Success result counts as removed.
		int groupNumber = GetFromInternalGroupAddress(groupShortAddress);
		CommunicationData result = _comm.RemoveFromGroup(deviceShortAddress, groupNumber);
		return result.Result == CommunicationResult.Success;
	}

	/// <summary>
	/// Returns the group number taken from the node's address, and throws when that address is not
	/// a DaliAddress.
	/// </summary>
	private int GetDeviceAddress(NetworkNode node)
	{
		DaliAddress groupAddress = node.Address as DaliAddress;
		if (groupAddress == null) throw new ArgumentNullException();
		return GetFromInternalGroupAddress(groupAddress.Address);
	}

	/// <summary>
	/// Sends the same command to groups 0 through 15 in order and reports the first group whose
	/// result equals the ConstantTable value. If none matches, it gives 0 and false.
	/// </summary>
	private bool TryFindGroupNumber(out int groupNumber)
	{
		for (int i = 0; i < 16; i++)
		{
			byte shortGroupAddress = GetInternalGroupAddress(i);
			CommunicationData result = _comm.CommandSend(shortGroupAddress, ConstantTable.td(18), 0);
			if ((int)result.Result == ConstantTable.td(11))
			{
				groupNumber = i;
				return true;
			}
		}

		groupNumber = 0;
		return false;
	}

	private static bool IsDeviceNode(NetworkNode node)
	{
		return node is DeviceNode;
	}

	private static bool HasValidDaliAddress(NetworkNode node)
	{
		if (!(node.Address is DaliAddress daliAddress))
			return false;

		// Both bounds are inclusive, so an address equal to either limit passes.
		if (daliAddress.Address < ConstantTable.td(14))
			return false;

		if (daliAddress.Address > ConstantTable.td(21))
			return false;

		return true;
	}

	private static bool IsDaliAddressedNode(NetworkNode node)
	{
		if (node == null || node.Type != NetworkLayout.ProtocolType.Dali)
			return false;

		return node.Address is DaliAddress;
	}

	#region Help functions
	private void RaiseGroupsQueried(bool result)
	{
		// Copying the field first means the null check and the call use the same delegate, even if
		// a subscriber leaves in between.
		EventHandler<ResultEventArgs> handler = groupsQueriedHandler;
		if (handler == null)
		{
			return;
		}

		handler(this, new ResultEventArgs(result, null, null));
	}

	private void RaiseDeviceAddedToGroup(bool result)
	{
		EventHandler<ResultEventArgs> handler = deviceAddedToGroupHandler;
		if (handler == null)
		{
			return;
		}

		handler(this, new ResultEventArgs(result, null, null));
	}

	private void RaiseDeviceRemovedFromGroup(bool result)
	{
		EventHandler<ResultEventArgs> handler = deviceRemovedFromGroupHandler;
		if (handler == null)
		{
			return;
		}

		handler(this, new ResultEventArgs(result, null, null));
	}

	private void RaiseGroupRemoved(bool result)
	{
		EventHandler<ResultEventArgs> handler = groupRemovedHandler;
		if (handler == null)
		{
			return;
		}

		handler(this, new ResultEventArgs(result, null, null));
	}
	#endregion
}
