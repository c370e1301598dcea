/*
 * Implements the handler's connection queries and keeps Zigbee devices, their network nodes and
 * their zones consistent in the node tree under _rootNode. Version lookup is synchronous:
 * GetVersion stops the adapter and waits on _waitPulse, which OnVersionReceived pulses after
 * storing the reply. Network nodes are cached in _networkNodes by PAN id and created on first use,
 * and parent lookups walk the tree recursively from _rootNode. Moving a device detaches it from
 * its old parent and zone, prunes an emptied network node, then attaches it and copies the
 * network's PAN id into the device address.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.IO;
namespace ZigbeeCommunicationModule
{
	public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, ICommAbortControl, IRevealing
	{
		public string GetVersion()
		{
			// Reset before waiting so a version from an earlier call is not returned.
			_versionNumber = string.Empty;
			_adapter.Stop();
			_waitPulse.Wait();
			return _versionNumber;
		}

		public byte? GetHardwareVersion()
		{
			return null;
		}

		public void ShowSettingsWindow()
		{
		}

		public ConnectionStatus GetConnectionStatus()
		{
			InterfaceConnectionStatus adapterStatus = (InterfaceConnectionStatus)_adapter.NetworkStatus;
			// Connected and Running pass through unchanged; every other adapter status is reported
			// as Disconnected.
			InterfaceConnectionStatus interfaceConnectionStatus = (adapterStatus == InterfaceConnectionStatus.Connected) ? InterfaceConnectionStatus.Connected : ((adapterStatus != InterfaceConnectionStatus.Running) ? InterfaceConnectionStatus.Disconnected : InterfaceConnectionStatus.Running);
			return new ConnectionStatus(interfaceConnectionStatus, GetApplication(), _connectedPort);
		}

		public InterfaceConnectionStatus Connect()
		{
			// The result depends only on ValidateSelectedPort: false gives Disconnected, true
			// gives Connected.
			if (!ValidateSelectedPort())
			{
				return InterfaceConnectionStatus.Disconnected;
			}
			return InterfaceConnectionStatus.Connected;
		}

		public bool Disconnect()
		{
			bool result = UpdateAdapterConnection(false);
			return result;
		}

		public void AbortCommunication()
		{
		}

		public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port)
		{
			return Settings;
		}

		private void OnVersionReceived(object sender, VersionNumberEventArgs stringEventArgs)
		{
			// Only a Result of 1 keeps the version; any other value stores null, which GetVersion
			// then returns.
			_versionNumber = (((int)stringEventArgs.Result == 1) ? stringEventArgs.Version : null);
			_waitPulse.Pulse();
		}

		private void RaiseStatusChanged()
		{
			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot cause a NullReferenceException.
			EventHandler eventHandler = messageReceivedHandler;
			if (eventHandler != null)
			{
				eventHandler(this, new EventArgs());
			}
		}

		private void RaiseTextChanged(string text)
		{
			EventHandler<StringEventArgs> eventHandler = textChanged;
			if (eventHandler != null)
			{
				eventHandler(this, new StringEventArgs(text, true));
			}
		}

		private void EnqueueMessage(CommunicationMessage message)
		{
			_messageQueue.Enqueue(message);
		}

		private NetworkNode FindOrCreateNode(ulong panId)
		{
			// A new node is added to both _rootNode and the cache, so later calls with the same id
			// return that same instance. For example, PAN id 0x1A2B is named "Zigbee Network
			// 0000000000001A2B", because X16 pads to 16 hex digits.
			if (!_networkNodes.ContainsKey(panId))
			{
				NetworkNode networkNode = new NetworkNode(ProtocolType.Zigbee);
				networkNode.SupportsMemoryBanks = false;
				networkNode.Name = string.Format("Zigbee Network {0}", panId.ToString("X16"));
				networkNode.MemorybankType = MemorybankType.NoMemorybank;
				networkNode.Address = new ZigbeeNetworkAddress(panId);
				_rootNode.AddNode(networkNode);
				_networkNodes.Add(panId, networkNode);
				return networkNode;
			}
			return _networkNodes[panId];
		}

		private void RemoveDeviceFromNetwork(DeviceNode dev)
		{
			// Both lookups throw if a node is not under _rootNode, so nothing is removed in that
			// case. The group is found before RemoveNode because FindGroupContainingDevice must
			// locate the device's parent, and after detaching it would throw.
			NetworkNode nodeParent = FindNodeOrThrow(dev);
			NetworkNode grandParent = FindNodeOrThrow(nodeParent);
			NetworkNode group = FindGroupContainingDevice(dev);
			nodeParent.RemoveNode(dev);
			if (group != null)
			{
				RemoveNodeFromZone(group, dev);
			}
			// Only parents with a network address are pruned when left empty.
			if (!nodeParent.HasNodes && HasNetworkAddress(nodeParent))
			{
				grandParent.RemoveNode(nodeParent);
			}
		}

		private void AssignDeviceAddress(DeviceNode dev, NetworkNode network)
		{
			ulong id;
			// Detaching first leaves the device with a single parent. The casts throw if either
			// address is not the expected Zigbee type.
			RemoveDeviceFromNetwork(dev);
			network.AddNode(dev);
			id = ((ZigbeeNetworkAddress)network.Address).Address;
			((ZigbeeDeviceAddress)dev.Address).NetworkAddress.Address = id;
		}

		private NetworkNode FindNodeOrThrow(NetworkNode nodeToFind)
		{
			NetworkNode networkNode = FindNodeRecursive(_rootNode, nodeToFind);
			if (networkNode == null)
			{
				// A node that is not found raises an exception instead of returning null.
				throw new ArgumentNullException(ExceptionStrings.NoNetworkNodeAsParent);
			}
			return networkNode;
		}

		private NetworkNode FindGroupContainingDevice(DeviceNode dev)
		{
			NetworkNode parentNode = FindNodeOrThrow(dev);
			if (parentNode.HasGroups)
			{
				// Only groups of the device's direct parent are searched, and the first group
				// listing the device wins. The cast throws if a member is not a DeviceNode.
				foreach (NetworkNode group in parentNode.Groups)
				{
					if (group.HasNodes)
					{
						using (IEnumerator<NetworkNode> memberEnumerator = group.Nodes.GetEnumerator())
						{
							while (memberEnumerator.MoveNext())
							{
								NetworkNode member = memberEnumerator.Current;
								DeviceNode deviceNode = (DeviceNode)member;
								if (deviceNode.Equals(dev))
								{
									return group;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// This is a depth-first search that returns the parent of nodeToFind, comparing by
		/// reference. It returns null when the node is absent, including when parent itself is
		/// nodeToFind, because only children are compared.
		/// </summary>
		private NetworkNode FindNodeRecursive(NetworkNode parent, NetworkNode nodeToFind)
		{
			NetworkNode result = null;
			using (IEnumerator<NetworkNode> enumerator = parent.Nodes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					NetworkNode current = enumerator.Current;
					if (current != nodeToFind)
					{
						if (!current.HasNodes)
						{
							continue;
						}
						NetworkNode networkNode = FindNodeRecursive(current, nodeToFind);
						if (networkNode != null)
						{
							result = networkNode;
							break;
						}
					}
					else
					{
						result = parent;
						break;
					}
				}
				return result;
			}
		}

		private void LoadSelectedPort(CommunicationSetting settings)
		{
			// This reads the first value of the first group. An empty string stands for no chosen
			// port.
			_selectedPort = ((settings.Groups[0].Values[0].ChosenValue != null) ? settings.Groups[0].Values[0].ChosenValue.Value : string.Empty);
		}

		private CommunicationSetting BuildPortSettings()
		{
			CommunicationSetting communicationSetting = new CommunicationSetting();
			List<string> usedPortNamesOfUsbDevices = _usbDetector.GetListOfComPortsInUseByConnectedUsbDevices();
			List<ItemValue> portItems = new List<ItemValue>();
			ItemValue portList = new ItemValue();
			ItemValue chosenPort = null;
			int portIndex = 0;
			List<string> addedPortNames = new List<string>();
			// The array is sized to all reported names, so each skipped duplicate leaves a
			// trailing null slot. chosenPort is the copy stored in Items, so ChosenValue points at
			// a listed entry; it stays null if _selectedPort is not reported.
			portList.Items = new ItemValue[usedPortNamesOfUsbDevices.Count];
			foreach (string portName in usedPortNamesOfUsbDevices)
			{
				if (!addedPortNames.Contains(portName))
				{
					ItemValue portItem = new ItemValue
					{
						Name = portName,
						Value = portName
					};
					ItemValue portCopy = new ItemValue();
					portCopy.Name = portItem.Name;
					portCopy.Value = portItem.Value;
					portList.Items[portIndex++] = portCopy;
					portItems.Add(portItem);
					addedPortNames.Add(portName);
					if (portName == _selectedPort)
					{
						chosenPort = portCopy;
					}
				}
				else
				{
					MessageBox.Show(ExceptionStrings.BlockPortInUse);
				}
			}
			portList.ChosenValue = chosenPort;
			SettingsGroup settingsGroup = new SettingsGroup();
			settingsGroup.Values = new ItemValue[1]
			{
				portList
			};
			communicationSetting.Groups = new SettingsGroup[1]
			{
				settingsGroup
			};
			settingsGroup.Name = ExceptionStrings.BlockGeneralSettings;
			portList.ItemType = SettingsType.ValueList;
			portList.Name = ExceptionStrings.TupleUsbPortsInUse;
			return communicationSetting;
		}

		private bool IsCoordinatorNode(NetworkNode node)
		{
			// Any node of Zigbee type counts, device and network alike; null gives false.
			if (node != null)
			{
				if (node.Type == ProtocolType.Zigbee)
				{
					return true;
				}
			}
			return false;
		}

		private bool HasDeviceAddress(NetworkNode node)
		{
			DeviceNode deviceNode = node as DeviceNode;
			// True only for a DeviceNode whose address is a ZigbeeDeviceAddress.
			if (deviceNode == null || !(node.Address is ZigbeeDeviceAddress))
			{
				return false;
			}
			return true;
		}

		private bool HasZoneAddress(NetworkNode node)
		{
			if (!(node.Address is ZigbeeZoneAddress))
			{
				return false;
			}
			return true;
		}

		private bool HasNetworkAddress(NetworkNode node)
		{
			if (!(node.Address is ZigbeeNetworkAddress))
			{
				return false;
			}
			return true;
		}
	}
}
