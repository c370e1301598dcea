#region Using directives

using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;
using ZigbeeIoLib;
using IDiscover = CommLayerInterface.IDiscover;
using IGrouping = CommLayerInterface.IGrouping;
using IDeviceInfo = CommLayerInterface.IDeviceInfo;
using StringEventArgs = CommLayerInterface.StringEventArgs;
using DeviceInfoEventArgs = CommLayerInterface.DeviceInfoEventArgs;
using ResultEventArgs = Utility.EventArgs.ResultEventArgs;
using Utility;

#endregion

namespace ZigbeeCommunicationModule {
	public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IRevealing, IDiscover, IFirmwareUpdate,
									IGrouping, IZigbeeExtension {

		/// <summary>
		/// Add a device to the group
		/// </summary>
		/// <param name="network"> The network</param>
		/// <param name="node">The device to add to the group.</param>
		/// <param name="type">The type of group to add to the network</param>
		/// <returns>Returns a boolean if the add was succesful.</returns>
		public bool AddToNewGroup(NetworkNode network, NetworkNode node, GroupType type) {
			ValidateNodeNotNull(node, ExceptionStrings.wfieldgroup);
			ValidateNodeNotNull(network, ExceptionStrings.wfieldnetwork);
			ValidateNetworkAddress(network);
			ValidateDeviceNode(node);
			_deviceToAddToZone = node;
			_requestedGroupType = type;
			_networkToAddZoneTo = network;
			// Only the removal starts here; the device, zone kind and network are kept in fields
			// so that a later step can finish adding the device to a new zone.
			return RemoveNodeFromNetwork(node);
		}

		/// <summary>
		/// Add a node to an existing group.
		/// </summary>
		/// <param name="node">The node to add.</param>
		/// <param name="group">The group which the node has to be added to.</param>
		/// <returns>Returns a boolean if the add was succesful.</returns>
		public bool AddToGroup(NetworkNode node, NetworkNode group) {
			GroupKind type;
			ZigbeeZoneAddress address;

			ValidateNodeNotNull(node, ExceptionStrings.wfieldnode);
			ValidateNodeNotNull(group, ExceptionStrings.wfieldgroup);
			ValidateDeviceNode(node);
			ValidateZoneAddress(group);
			var deviceInfo = CreateDeviceInfo(node as DeviceNode);
			if (group.Address as ZigbeeZoneAddress != null) {//group is a group not Network
															 //prepareParameters
				address = group.Address as ZigbeeZoneAddress;
			}
			else {
				// Any address that is not a zone address returns false rather than throwing.
				return false;
			}
			_deviceToAddToZone = node;
			_zoneToAddDeviceTo = group;
			ushort zone = address.ZoneId;
			type = ToGroupKind((GroupType)address.Type);
			// request from adapter
			return AddDeviceToZone(deviceInfo, zone, type);
		}

		/// <summary>
		/// Remove a node from a group.
		/// </summary>
		/// <param name="node">The node to remove from the group.</param>
		/// <param name="group">The group from which the node has to be removed.</param>
		/// <returns>Returns a boolean which is true if the remove request was succesful.</returns>
		public bool RemoveFromGroup(NetworkNode node, NetworkNode group) {
			ValidateNodeNotNull(node, ExceptionStrings.wfieldnode);
			ValidateNodeNotNull(group, ExceptionStrings.wfieldgroup);
			ValidateZoneAddress(group);
			ValidateDeviceNode(node);
			if (!group.Nodes.Contains(node))
				throw new ArgumentException(string.Format(ExceptionStrings.abq, ExceptionStrings.wfieldgroup));
			// Subscribe before issuing the request so a reset result that arrives straight away is
			// not missed; the handler is detached again if the request itself fails.
			_adapter.NetworkReset += HandleRemoveFromZoneResult;
			var result = RemoveDeviceFromZone(node, group);
			if (!result) _adapter.NetworkReset -= HandleRemoveFromZoneResult;
			return result;
		}

		/// <summary>
		/// Move a node from group to another.
		/// </summary>
		/// <param name="node">The node to move.</param>
		/// <param name="originGroup">The group which has t be removed from.</param>
		/// <param name="destinationGroup">The group which has to be added to.</param>
		/// <returns>A boolean which is true if the move is succesful.</returns>
		
		public bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup) {
			ZigbeeZoneAddress origin, destination;
			GroupKind groupType;
			ushort zone;
			bool replyOk;

			ValidateNodeNotNull(node, ExceptionStrings.wfieldnode);
			ValidateNodeNotNull(originGroup, ExceptionStrings.wfieldgroup);
			ValidateNodeNotNull(destinationGroup, ExceptionStrings.wfieldgroup);
			ValidateDeviceNode(node);
			ValidateZoneAddress(originGroup);
			ValidateZoneAddress(destinationGroup);
			//prepareParameters
			origin = originGroup.Address as ZigbeeZoneAddress;
			destination = destinationGroup.Address as ZigbeeZoneAddress;
			// A device can only move between zones of the same type; a mismatch returns false
			// without throwing.
			if (origin.Type != destination.Type) { 
				return false;
			} 
			if (!originGroup.Nodes.Contains(node))
				throw new ArgumentException(string.Format(ExceptionStrings.abq, ExceptionStrings.wfieldgroup));
			if (destinationGroup.Nodes.Contains(node))
				throw new ArgumentException(ExceptionStrings.abp);
			var deviceInfo = CreateDeviceInfo(node as DeviceNode);
			// Origin and destination types are equal at this point, so taking the kind from the
			// origin matches the destination.
			groupType = ToGroupKind((GroupType)origin.Type);
			zone = destination.ZoneId;
			_deviceToAddToZone = node;
			_zoneToAddDeviceTo = destinationGroup;
			_zoneToRemoveFrom =  originGroup;
			// request from adapter
			replyOk = AddDeviceToZone(deviceInfo, zone, groupType);
			return replyOk;
		}

		/// <summary>
		/// Remove a group from the network.
		/// </summary>
		/// <param name="network"> The network from which to remove the group.</param>
		/// <param name="group">The group to remove.</param>
		/// <returns>Boolean which is true when the action is succesful.</returns>
		public bool RemoveGroup(NetworkNode network, NetworkNode group) {
			ValidateNodeNotNull(network, ExceptionStrings.wfieldnetwork);
			ValidateNodeNotNull(group, ExceptionStrings.wfieldgroup);
			ValidateZoneAddress(group);
			ValidateNetworkAddress(network);

			if (!network.Groups.Contains(group))
				throw new ArgumentException(ExceptionStrings.abu);
			if (!group.Nodes.Any())
				throw new ArgumentException(ExceptionStrings.abt);

			// All members are checked and collected before the thread starts, so bad input throws
			// here on the caller and no removal begins for a partly invalid group.
			var devices = new List<DeviceNode>();
			foreach (var node in group.Nodes) {
				ValidateNodeNotNull(node, ExceptionStrings.wfieldgroup);
				ValidateDeviceNode(node);
				if (!network.Nodes.Contains(node))
					throw new ArgumentException(string.Format(ExceptionStrings.abq, ExceptionStrings.wfieldnetwork));
				devices.Add(node as DeviceNode);
			}
			// The removals wait on the adapter for each device, so they run off the calling
			// thread; the caller learns the outcome through RaiseGroupRemoved, not through the
			// returned value.
			var threadRemoveGroup = new Thread(() => {
				RemoveNodesFromGroup(network, group, devices);
			});
			threadRemoveGroup.Name = "Thread RemoveGroup";
			threadRemoveGroup.Start();
			return true;
		}

		/// <summary>
		/// Clear all groups from device an network.
		/// </summary>
		/// <param name="network"> The network from which to remove all groups</param>
		public void ClearGroups(NetworkNode network) {
			ValidateNodeNotNull(network, ExceptionStrings.nfield);
			ValidateNetworkAddress(network);
			network.ClearNodes();
			foreach (var item in network.Groups)  network.RemoveGroup(item);
		}

		#region Device Grouping.

		private void RebuildGroupMembership(NetworkNode device) {
			var result = true;
			foreach (var node in device.Nodes) {
				var deviceNode = node as DeviceNode;
				if (deviceNode != null && deviceNode.Address is ZigbeeDeviceAddress)//zigbee -> devicegroup
					result &= AddDeviceToGroup(deviceNode, (GroupKind)IoConstants.GroupKindTypeCluster);
			}
			// Groups are cleared only after all adds are requested, then rebuilt from the known
			// occupancy and multiway zones.
			device.ClearGroups();
			// Add zones to known device
			foreach (var group in _occupancyZones.Values) device.AddGroup(group);
			foreach (var group in _multiwayZones.Values) device.AddGroup(group);
			RaiseGroupsQueried(result);
        }

		private void RemoveNodesFromGroup(NetworkNode network, NetworkNode node,
			IEnumerable<DeviceNode> nodes) {

			_removeResult = true;
			var removedNodes = new List<NetworkNode>();

			_adapter.NetworkReset += OnRemoveResultReceived;
			foreach (var device in nodes) {
				// With the adapter not ready no request is sent and no result will pulse, so the
				// removal fails here instead of waiting.
				if (_adapter.NetworkStatus != AdapterInfo.Ready || !RemoveDeviceFromZone(device, node)) { _removeResult = false; break; }
				// Blocks until the result handler signals, so devices are removed one at a time
				// and _removeResult holds the outcome for this device before it is checked.
				_waitPulse.Wait();
				// Stop at the first failed removal; only devices confirmed removed are taken out
				// of the group below, and the group itself stays when any removal failed.
				if (!_removeResult) break;
				removedNodes.Add(device);
			}
			// Detach once the loop ends, whether it finished or broke, so later resets do not
			// reach this handler.
			_adapter.NetworkReset -= OnRemoveResultReceived;
			foreach (var current in removedNodes) node.RemoveNode(current);

			if (_removeResult) network.RemoveGroup(node);
			RaiseGroupRemoved(_removeResult);
		}
		#endregion Device Grouping.
	}
} 
