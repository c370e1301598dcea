/*
 * Joins, removes and binds Zigbee devices and networks through the adapter, then builds the node
 * tree from scan and discovery results. Each public entry point validates its nodes and records
 * the selected network or device in shared fields. It then checks the adapter's status and either
 * issues one adapter command or raises a result event at once. HandleDeviceDiscovered registers a
 * network node by PanId under _rootNode and starts Discover, with GatherDeviceInfo hooked to
 * DiscoveryDone. GatherDeviceInfo then queries each device one at a time, blocking on _waitPulse.
 * _rootNode must be set by AddToOpenNetwork before discovery results arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace ZigbeeCommunicationModule
{
	public partial class ZigbeeCommHandler : ICommHandler
	{
		/// <summary>
		/// Starts a fresh tree: the given node becomes _rootNode and its children and _networkNodes
		/// are cleared before the adapter is initialized.
		/// </summary>
		public void AddToOpenNetwork(NetworkNode node)
		{
			RaiseTextChanged(ZigbeeCommHandlerStrings.LocalizedMessageOne);

			ValidateNodeNotNull(node, ResourceLookup.GetString(17447));

			_rootNode = node;
			_rootNode.ClearNodes();

			_networkNodes.Clear();

			// Status gate shared by every adapter call here: if NetworkStatus differs from the
			// constant, a result event is raised and the adapter is never called.
			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				RaiseAddedToNetwork(ConstantProvider.GetValue(4) != 0, (AddedToNetworkStep)ConstantProvider.GetValue(3));
				return;
			}

			_adapter.Initialize();
		}

		public void AddToNewNetwork(NetworkNode node)
		{
			ValidateNodeNotNull(node, ResourceLookup.GetString(17452));
			ValidateDeviceNode(node);

			_selectedDevice = node as DeviceNode;

			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				RaiseDeviceRemovedResult(ConstantProvider.GetValue(4) != 0);
				return;
			}

			_adapter.Start();
		}

		public void RemoveFromNetwork(NetworkNode device, NetworkNode network)
		{
			ValidateNodeNotNull(device, ResourceLookup.GetString(17457));
			ValidateNodeNotNull(network, ResourceLookup.GetString(17464));
			ValidateDeviceNode(device);
			ValidateNetworkAddress(network);

			// The device must already be a direct child of the given network, otherwise an
			// ArgumentException is thrown before any state changes.
			if (!network.Nodes.Contains(device))
			{
				throw new ArgumentException(string.Format(ExceptionStrings.NetworkNameIsNotOnNetworks, nameof(network)));
			}

			_selectedNetwork = network;
			_selectedDevice = device;

			var deviceInfo = CreateDeviceInfo(device as DeviceNode);

			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				RaiseUnassignedResult(ConstantProvider.GetValue(4) != 0);
				return;
			}

			_adapter.RemoveNode(deviceInfo);
		}

		public void OpenNetwork(NetworkNode node)
		{
			ValidateNodeNotNull(node, ResourceLookup.GetString(18368));
			ValidateNetworkAddress(node);

			ulong address = ((ZigbeeNetworkAddress)node.Address).Address;

			_selectedNetwork = node;

			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				RaiseNetworkRemovedResult(ConstantProvider.GetValue(4) != 0);
				return;
			}

			_adapter.LeaveNetwork(address);
		}

		/// <summary>
		/// Sets the same selection fields as RemoveFromNetwork, then binds the device to the
		/// network's Zigbee address when the status gate passes.
		/// </summary>
		private void AssignDeviceToNetwork(DeviceNode dev, NetworkNode network)
		{
			ValidateDeviceNode(dev);
			ValidateNetworkAddress(network);

			ZigbeeNetworkAddress address = (ZigbeeNetworkAddress)network.Address;

			_selectedNetwork = network;
			_selectedDevice = dev;

			var deviceInfo = CreateDeviceInfo(dev);

			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				RaiseDeviceRemovedResult(ConstantProvider.GetValue(4) != 0);
				return;
			}

			_adapter.BindNode(deviceInfo, address.Address);
		}

		private void HandleNodesListed(object sender, AreaScanEventArgs args)
		{
			#region Unassigned Node

			// When no root exists, the listed devices are ignored, but the discover result is
			// still raised.
			var coordNode = _rootNode;
			if (!(coordNode is null))
			{
				// A new unassigned container is added to the root on every listing, so repeated
				// scans each add another one.
				_unassignedNode = new NetworkNode((ProtocolType)ConstantProvider.GetValue(6));
				_unassignedNode.Name = ResourceLookup.GetString(18373);
				_unassignedNode.SupportsMemoryBanks = ConstantProvider.GetValue(4) != 0;
				_unassignedNode.MemorybankType = (MemorybankType)ConstantProvider.GetValue(4);

				_rootNode.AddNode(_unassignedNode);
			#endregion Unassigned Node

				List<ZigbeeNode> nodes = args.Devices;

				foreach (var dev in nodes)
				{
					var node = BuildDeviceNode(dev);

					// A PanId of 0 puts the device under the unassigned container; other devices
					// go under the node FindOrCreateNode returns for their PanId.
					if (dev.PanId == 0)
					{
						_unassignedNode.AddNode(node);
						continue;
					}

					var parent = FindOrCreateNode(dev.PanId);
					parent.AddNode(node);
				}
			}

			RaiseDiscoverResult(BoolConverter.IsSuccess(args.Result));
		}

		private void HandleDeviceDiscovered(object sender, AddToNetworkResult args)
		{
			if (!BoolConverter.IsSuccess(args.Result))
			{
				RaiseAddedToNetwork(ConstantProvider.GetValue(4) != 0, (AddedToNetworkStep)ConstantProvider.GetValue(3));
				return;
			}

			var networkNode = new NetworkNode((ProtocolType)ConstantProvider.GetValue(6));

			networkNode.Name = string.Format(ResourceLookup.GetString(18393), args.PanId.ToString(ResourceLookup.GetString(18410)));
			networkNode.Address = new ZigbeeNetworkAddress(args.PanId);

			networkNode.SupportsMemoryBanks = ConstantProvider.GetValue(4) != 0;
			networkNode.MemorybankType = (MemorybankType)ConstantProvider.GetValue(4);

			// Dictionary.Add throws if this PanId is already registered; _networkNodes is cleared
			// only in AddToOpenNetwork.
			_networkNodes.Add(args.PanId, networkNode);

			_rootNode.AddNode(networkNode);

			// The handler is subscribed before Discover starts so its completion reaches
			// GatherDeviceInfo, which unsubscribes itself first and so runs once per discovery.
			DiscoveryDone += GatherDeviceInfo;
			Discover(networkNode);
		}

		private void GatherDeviceInfo(object sender, DiscoverResultEventArgs args)
		{
			DiscoveryDone -= GatherDeviceInfo;

			RaiseTextChanged(ZigbeeCommHandlerStrings.LocalizedMessageTwo);

			if (args.Status != Status.Ok)
			{
				RaiseAddedToNetwork(ConstantProvider.GetValue(4) != 0, (AddedToNetworkStep)ConstantProvider.GetValue(7));
				return;
			}

			foreach (var network in _networkNodes)
			{
				foreach (var dev in network.Value.Nodes)
				{
					// _tempNode holds the device being queried for the reply handlers. Each Wait
					// blocks until a pulse; FetchDeviceDetails pulses itself when the status gate
					// fails, so that branch cannot stall the loop.
					_tempNode = dev;
					SwVersionReturned += HandleSwVersionReturned;
					GetSoftwareVersion(_tempNode);

					_waitPulse.Wait();

					FetchDeviceDetails(_tempNode);

					_waitPulse.Wait();
				}
			}

			// The reported success is the shared _deviceInfoGatherSuccessful field, not a value
			// computed in this loop.
			RaiseAddedToNetwork(_deviceInfoGatherSuccessful, (AddedToNetworkStep)ConstantProvider.GetValue(5));
		}

		private void FetchDeviceDetails(NetworkNode node)
		{
			ValidateNodeNotNull(node, ResourceLookup.GetString(18408));
			ValidateDeviceNode(node);

			var deviceInfo = CreateDeviceInfo(node as DeviceNode);

			if ((int)_adapter.NetworkStatus != ConstantProvider.GetValue(7))
			{
				_waitPulse.Pulse();
				return;
			}

			// The reply handler is attached to the adapter's ZoneRemoved event before ReadNodeInfo
			// is issued.
			_adapter.ZoneRemoved += HandleDeviceInfoReturned;
			_adapter.ReadNodeInfo(deviceInfo);
		}
	}
}
