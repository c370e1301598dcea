/*
 * Adapts a Zigbee adapter and a USB detector to the communication interfaces. The two public
 * events keep their subscribers in private delegate fields through lock-free compare-and-swap
 * loops. Private helpers check that incoming nodes are Zigbee nodes with the expected address
 * kind, and they turn adapter node data into DeviceNode objects. AttachEventHandlers and
 * DetachEventHandlers subscribe and unsubscribe the same handlers, so calls to them should be
 * paired. Port checks, adapter state changes and USB removals all end in
 * RaiseConnectionStatusChanged, which reads the current status when the event is raised.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.EventArgs;
using Utility.IO;
using ZigbeeIoLib;
using IDiscover = CommLayerInterface.IDiscover;
using IGrouping = CommLayerInterface.IGrouping;
using IDeviceInfo = CommLayerInterface.IDeviceInfo;
using StringEventArgs = CommLayerInterface.StringEventArgs;
using DeviceInfoEventArgs = CommLayerInterface.DeviceInfoEventArgs;
using ResultEventArgs = Utility.EventArgs.ResultEventArgs;

namespace ZigbeeCommunicationModule
{
	/// <summary>
	/// This class implements the Zigbee communication module interface.
	/// </summary>
	public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, ICommAbortControl, IRevealing
	{
		#region Events
		
		#region INetworkBuilder

		/// <summary>
		/// This event is raised when an area scan is finished.
		/// </summary>
		public event EventHandler<ResultEventArgs> AreaScanned
		{
			add
			{
				// Reads a snapshot of the delegate, combines it with the new handler, and swaps
				// the result in only if the field still holds that snapshot.
				EventHandler<ResultEventArgs> current = areaScannedHandler;
				EventHandler<ResultEventArgs> previous;
				do
				{
					previous = current;
					var combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
					// CompareExchange returns the value the field actually held. If another thread
					// changed the field after the snapshot, the swap is skipped and the loop
					// retries with that newer value, so no concurrent subscription is lost.
					current = Interlocked.CompareExchange(ref areaScannedHandler, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				// Same compare-and-swap retry as add. Delegate.Remove leaves the list unchanged
				// when the handler is not subscribed.
				EventHandler<ResultEventArgs> current = areaScannedHandler;
				EventHandler<ResultEventArgs> previous;
				do
				{
					previous = current;
					var reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref areaScannedHandler, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
		
		#endregion

		#region IDiscover

		/// <summary>
		/// This event is raised when a device is removed from the network.
		/// </summary>
		public event EventHandler<ResultEventArgs> DeviceRemoved
		{
			add
			{
				// Subscribers to DeviceRemoved are stored in deviceInfoResultHandler, so anything
				// that invokes that field raises this event.
				EventHandler<ResultEventArgs> current = deviceInfoResultHandler;
				EventHandler<ResultEventArgs> previous;
				do
				{
					previous = current;
					var combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref deviceInfoResultHandler, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler<ResultEventArgs> current = deviceInfoResultHandler;
				EventHandler<ResultEventArgs> previous;
				do
				{
					previous = current;
					var reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref deviceInfoResultHandler, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		#endregion

		#endregion

		#region Gateway mapping

		/// <summary>
		/// The null check comes first, because the Type check would throw a NullReferenceException
		/// on a null node.
		/// </summary>
		private void ValidateNodeNotNull(NetworkNode node, string argumentName)
		{
			if (node == null)
			{
				throw new ArgumentNullException(argumentName, ExceptionStrings.NodeNullException);
			}
			if (node.Type != ProtocolType.Zigbee)
			{
				throw new ArgumentOutOfRangeException(argumentName, ExceptionStrings.NodeNotAZigbeeDeviceException);
			}
		}

		private void ValidateDeviceNode(NetworkNode node)
		{
			// Both checks run in order, so a node that is not a DeviceNode is reported before its
			// address is inspected.
			if (!(node is DeviceNode))
			{
				throw new ArgumentException(ExceptionStrings.NotAZigbeeDeviceNodeException);
			}
			if (!(node.Address is ZigbeeDeviceAddress))
			{
				throw new ArgumentException(ExceptionStrings.DeviceAddressNotZigbeeException);
			}
		}

		private void ValidateNetworkAddress(NetworkNode node)
		{
			if (!(node.Address is ZigbeeNetworkAddress))
			{
				throw new ArgumentException(ExceptionStrings.NetworkAddressNotZigbeeException);
			}
		}

		private void ValidateZoneAddress(NetworkNode node)
		{
			if (!(node.Address is ZigbeeZoneAddress))
			{
				throw new ArgumentException(ExceptionStrings.AddressNotZoneAddress);
			}
		}

		/// <summary>
		/// Driver maps to Sensor. Any category without a case, including values added to the enum
		/// later, becomes Undefined.
		/// </summary>
		private DeviceType MapDeviceType(DeviceCategory type)
		{
			switch (type)
			{
				case DeviceCategory.Actuator:
				{
					return DeviceType.Actuator;
				}

				case DeviceCategory.Remote:
				{
					return DeviceType.Remote;
				}

				case DeviceCategory.Driver:
				{
					return DeviceType.Sensor;
				}

				default:
				{
					return DeviceType.Undefined;
				}
			}
		}

		private DeviceInfo MapDeviceInfo(ZigbeeDeviceInfo info)
		{
			// Unmatched values leave the switch and reach the Undefined return below.
			switch (info)
			{
				case ZigbeeDeviceInfo.Actuator:
				{
					return DeviceInfo.Actuator;
				}

				case ZigbeeDeviceInfo.Remote:
				{
					return DeviceInfo.Remote;
				}

				case ZigbeeDeviceInfo.OccupancySensor:
				{
					return DeviceInfo.OccupancySensor;
				}

				case ZigbeeDeviceInfo.CombiSensor:
				{
					return DeviceInfo.CombiSensor;
				}

				case ZigbeeDeviceInfo.ActiLume:
				{
					return DeviceInfo.ActiLume;
				}
			}

			return DeviceInfo.Undefined;
		}

		/// <summary>
		/// Null or empty input returns null rather than an empty string.
		/// </summary>
		private string NormalizeModelIdentifier(string modelIdentifier)
		{
			if (string.IsNullOrEmpty(modelIdentifier))
			{
				return null;
			}
			// Only identifiers with the legacy prefix are rewritten, and every '/' in them becomes
			// '_', so "prefix/a/b" becomes "prefix_a_b". Other identifiers are returned unchanged.
			if (modelIdentifier.StartsWith(NetworkStructureStrings.LegacyPrefix))
			{
				return modelIdentifier.Replace('/', '_');
			}
			return modelIdentifier;
		}

		private DeviceNode BuildDeviceNode(ZigbeeNode node)
		{
			string name = node.Name;
			var version = node.Version;

			var nodeInfo = new ZigbeeNodeInfo();
			// The address combines the PAN id and the IEEE address. Version comes from the adapter
			// node, so VersionRead is set to true at construction.
			var result = new DeviceNode(ProtocolType.Zigbee)
			{
				Version = version,
				Address = new ZigbeeDeviceAddress(node.PanId, node.IeeeAddress),
				MemorybankType = MemorybankType.OnlyPrimaryMemorybank,
				SupportsMemoryBanks = true,
				VersionRead = true
			};

			// save node name
			result.Name = name;
			// Marks the name as already known, as was done for the version.
			result.NameRead = true;

			// save type node info (specializes generic device types)
			result.DeviceType.Add(MapDeviceType(node.DeviceType));

			// save nodeInfo (specializes device types)
			nodeInfo.InterPanScanResult = node.InterPanScanResult;

			// save the node info to the device node
			result.NodeInfo = nodeInfo;

			// DeviceType is a collection, and one mapped type has been appended. NodeInfo carries
			// only the inter-PAN scan result.
			return result;
		}
		
		#endregion

		#region Instance handlers

		/// <summary>
		/// Subscribes to events on instances of external classes.
		/// </summary>
		private void AttachEventHandlers()
		{
			// Each += here has a matching -= in DetachEventHandlers. Calling this twice without a
			// detach would subscribe every handler twice.
			_usbDetector.UsbDeviceInserted += OnUsbDeviceInserted;
			_usbDetector.UsbDeviceRemoved += OnUsbDeviceRemoved;
			_adapter.NetworkJoined += HandleNodesListed;
			_adapter.Started += OnAdapterStateChanged;
			_adapter.ControlAreaRemoved += HandleAddToZoneResponse;
			_adapter.ControlAreaAdded += HandleGroupQueryResponse;
			_adapter.NodeAdded += HandleNodeAddRequested;
			_adapter.AreaChanged += HandleDeviceRemoved;
			_adapter.IdentifyStarted += HandleNetworkRemoved;
			_adapter.IdentifyStopped += HandleDeviceUnassigned;
			_adapter.PortOpened += HandleDiscoveryComplete;
			_adapter.DeviceAnnounced += HandleNodeCreated;
			_adapter.ZoneChanged += OnVersionReceived;
			_adapter.JoinRequested += HandleDeviceDiscovered;
			_adapter.NodeRemoved += OnReadResponse;
			_adapter.JoinCompleted += OnWriteResponse;
		}

		private void DetachEventHandlers()
		{
			_adapter.NetworkJoined -= HandleNodesListed;
			_adapter.Started -= OnAdapterStateChanged;
			_adapter.ControlAreaRemoved -= HandleAddToZoneResponse;
			_adapter.ControlAreaAdded -= HandleGroupQueryResponse;
			_adapter.NodeAdded -= HandleNodeAddRequested;
			_adapter.IdentifyStarted -= HandleNetworkRemoved;
			_adapter.AreaChanged -= HandleDeviceRemoved;
			_adapter.IdentifyStopped -= HandleDeviceUnassigned;
			_adapter.PortOpened -= HandleDiscoveryComplete;
			_adapter.DeviceAnnounced -= HandleNodeCreated;
			_adapter.ZoneChanged -= OnVersionReceived;
			_adapter.JoinRequested -= HandleDeviceDiscovered;
			_adapter.NodeRemoved -= OnReadResponse;
			_adapter.JoinCompleted -= OnWriteResponse;
			// The USB detector is unsubscribed last, after all adapter events.
			_usbDetector.UsbDeviceInserted -= OnUsbDeviceInserted;
			_usbDetector.UsbDeviceRemoved -= OnUsbDeviceRemoved;
		}

		private void OnAdapterStateChanged(object sender, EventArgs e)
		{
			// Any Started notification from the adapter becomes a connection status event.
			RaiseConnectionStatusChanged();
		}

		/// <summary>
		/// Sends connection changed event.
		/// </summary>
		private void RaiseConnectionStatusChanged()
		{
			// get connections status and include in event
			connectionStatusHandler?.Invoke(this, new ConnectionEventArgs(GetConnectionStatus().InterfaceConnectionStatus));
		}

		/// <summary>
		/// Insertion needs no action. A new dongle is only used after ValidateSelectedPort opens
		/// its port.
		/// </summary>
		private void OnUsbDeviceInserted(object sender, UsbDeviceInsertedRemovedEventArgs eventArgs)
		{
			// nothing to implement
		}

		private void OnUsbDeviceRemoved(object sender, UsbDeviceInsertedRemovedEventArgs eventArgs)
		{
			// Removing some other USB device leaves the connection alone. Only when no USB device
			// still uses the connected port is the port cleared and the adapter disconnected.
			if (!_usbDetector.IsComportInUseByUsbDevices(_connectedPort))
			{
				_connectedPort = string.Empty;
				UpdateAdapterConnection(deviceRemoved: true);
			}
		}

		private bool UpdateAdapterConnection(bool deviceRemoved)
		{
			// Raises the status event after the removal request, so listeners see the state after
			// the disconnect, whatever the result.
			bool disconnected = _adapter.RequestDeviceRemoval(deviceRemoved);

			RaiseConnectionStatusChanged();

			return disconnected;
		}

		private bool ValidateSelectedPort()
		{
			// Opening is attempted only when the selected port belongs to a connected USB device.
			// Otherwise false is returned without touching the adapter.
			List<string> portsInUse = _usbDetector.GetListOfComPortsInUseByConnectedUsbDevices();
			
			// check if the port already in use is still connected to the USB dongle
			if (portsInUse.Contains(_selectedPort))
			{
				// try and see if this port can be opened for communication
				var connected = _adapter.OpenPort(_selectedPort);

				if (connected)
				{
					// _connectedPort changes only when the open succeeds, so a failed attempt
					// keeps the previous value.
					_connectedPort = _selectedPort;
				}

				// The status event is raised on both paths, success or failure, so listeners
				// always learn the outcome of a validation.
				RaiseConnectionStatusChanged();

				return connected;
			}

			RaiseConnectionStatusChanged();

			return false;
		}

		#endregion
	}
}
