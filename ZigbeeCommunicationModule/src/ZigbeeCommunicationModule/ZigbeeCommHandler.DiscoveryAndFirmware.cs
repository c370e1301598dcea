/*
 * Runs network discovery and adapter firmware updates, and reports both back through events.
 * Discover keeps the queried root node in _networkNodeQueried, and HandleDiscoveryComplete later
 * reads it to bring that node's children in line with the devices that were found. UpdateFirmware
 * subscribes two adapter handlers before it starts the import, and HandleFirmwareInstalled removes
 * them again. It then reopens _selectedPort and raises FirmwareUpdated. The fallback helpers only
 * check for, or create, marker files in a given directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

namespace ZigbeeCommunicationModule
{
	public partial class ZigbeeCommHandler:ICommHandler,IDisposable,INetworkBuilder,IDeviceInfo,IDiscover,IFirmwareUpdate,IGrouping,ICommAbortControl,IRevealing
	{
		public void Discover(NetworkNode rootNode)
		{
			RaiseTextChanged(ZigbeeCommHandlerStrings.LocalizedMessageFour);
			ValidateNodeNotNull(rootNode, ResourceLookup.GetString(18307));
			ValidateNetworkAddress(rootNode);
			ZigbeeNetworkAddress zigbeeNetworkAddress = (ZigbeeNetworkAddress) rootNode.Address;
			// Stored before the join starts, because the completion handler has no other way to
			// know which node to fill.
			_networkNodeQueried = rootNode;
			if(_adapter.NetworkStatus == AdapterInfo.Ready)
			{
				_adapter.JoinNetwork(zigbeeNetworkAddress.Address);
			}
			else
			{
				// When the adapter is not ready, the failure is reported straight away through the
				// same event and no join is attempted.
				RaiseDiscoverResult(Status.Failed);
			}
		}

		void HandleDiscoveryComplete(object sender, AreaScanEventArgs e)
		{
			bool success = BoolConverter.IsSuccess(e.Result);
			if (success)
			{
				// The node tree is only changed on success. Failure still raises the result event.
				SyncNetworkNodes(_networkNodeQueried, e.Devices);
			}
			Status result = success ? Status.Ok : Status.Failed;
			RaiseDiscoverResult(result);
		}

		public event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgress
		{
			add { firmwareProgressHandler += value; }
			remove { firmwareProgressHandler -= value; }
		}

		public event EventHandler<ResultEventArgs> FirmwareUpdated
		{
			add { firmwareUpdatedHandler += value; }
			remove { firmwareUpdatedHandler -= value; }
		}

		public bool FirmwareUpdateRequired()
		{
			return _adapter.NetworkStatus == AdapterInfo.Ready && _adapter.IsFirmwareUpdateRequired();
		}

		public void UpdateFirmware(string updateFile)
		{
			if (updateFile == null)
			{
				// Only null is rejected here. A non-null path that does not exist is left to the
				// adapter import.
				throw new FileNotFoundException(ExceptionStrings.InvalidFirmwareFile);
			}
			_adapter.RequestDeviceRemoval(false);
			// Both handlers must be attached before ImportConfiguration, so that no early progress
			// or status report is missed.
			_adapter.ConfigLoaded += ForwardFirmwareProgress;
			_adapter.StatusReported += HandleFirmwareInstalled;
			_adapter.ImportConfiguration(updateFile, _connectedPort);
		}

		public bool FallbackInstalled(string fallbackDirectory)
		{
			var filePath = Path.Combine(fallbackDirectory, FALLBACK_FILE_NAME);
			if (!File.Exists(filePath))
			{
				//failed, we don't have access or the fallback directory doesn't exist.
				return false;
			}
			// Returns false both when the file is missing and when it cannot be reached, because
			// File.Exists reports false in both cases.
			return true;
		}

		public bool InstallFallbackFlag(string fallbackFlagDirectory)
		{
			var filePath = Path.Combine(fallbackFlagDirectory, ZigbeeCommHandlerStrings.FallbackFlagName);
			if (File.Exists(filePath))
			{
				return true;
			}
			try
			{
				// The empty file's stream is disposed at once, so the handle is released. Any
				// failure to create it is returned as false.
				using (File.Create(filePath))
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		void HandleFirmwareInstalled(object sender, DeviceEventArgs args)
		{
			// Detaching both handlers makes each update handle exactly one status report, and
			// stops repeated updates from adding duplicate handlers.
			_adapter.ConfigLoaded -= ForwardFirmwareProgress;
			_adapter.StatusReported -= HandleFirmwareInstalled;
			RaiseFirmwareUpdated(BoolConverter.IsSuccess(args.Result));
		}

		void ForwardFirmwareProgress(object sender, FirmwareProgressEventArgs args)
		{
			RaiseFirmwareUpdateProgress(args.Progress);
		}

		void RaiseFirmwareUpdated(bool result)
		{
			// The port is reopened before subscribers are told, whether the update succeeded or
			// failed.
			_adapter.OpenPort(_selectedPort);
			// Copying the delegate to a local means a subscriber that unsubscribes between the
			// null check and the call cannot cause a null invocation.
			EventHandler<ResultEventArgs> handler = firmwareUpdatedHandler;
			if (handler != null)
			{
				handler(this, new ResultEventArgs(result, null, null));
			}
		}

		void RaiseFirmwareUpdateProgress(int progress)
		{
			EventHandler<FirmwareUpdateProgressEventArgs> handler = firmwareProgressHandler;
			if (handler != null)
			{
				handler(this, new FirmwareUpdateProgressEventArgs(progress));
			}
		}

		void RaiseDiscoverResult(Status result)
		{
			if (discoverResultHandler != null)
			{
				discoverResultHandler(this, new DiscoverResultEventArgs(result));
			}
		}

		void RaiseIdentifyResult(Status result)
		{
			if (identifyResultHandler != null)
			{
				identifyResultHandler(this, new IdentifyResultEventArgs(result));
			}
		}

		/// <summary>
		/// Modified to use the nodes already in the network if possible, otherwise add them
		/// </summary>
		void SyncNetworkNodes(NetworkNode network,IEnumerable<ZigbeeNode> nodeList)
		{
			//reset the network node
			network.ClearGroups();
			// The list is walked once for each existing node, so it is materialized first.
			IList<ZigbeeNode> copyOfNodeList = nodeList as IList<ZigbeeNode> ?? nodeList.ToList();//avoid multiple enumeration

			//used to track which NetworkNodes need to be removed from the network (they would be the devices not found in the list)
			List<ZigbeeNode> toBeAdded = new List<ZigbeeNode>();
			List<NetworkNode> toBeRemoved = new List<NetworkNode>();
			foreach (NetworkNode networkNode in network.Nodes)
			{
				DeviceAddressMatcher addressMatcher = new DeviceAddressMatcher();
				addressMatcher.networkNode = networkNode;
				// An existing node is removed when the predicate holds for every discovered
				// device. With an empty discovery list, All returns true, so every existing node
				// is removed.
				if (copyOfNodeList.All(addressMatcher.MatchesDeviceAddress))
				{
					toBeRemoved.Add(addressMatcher.networkNode);
				}
			}

			foreach (ZigbeeNode node in copyOfNodeList)
			{
				DeviceNodeMatcher nodeMatcher = new DeviceNodeMatcher();
				nodeMatcher.node = node;
				// In the same way, with an empty network every discovered device is added.
				if (network.Nodes.All(nodeMatcher.MatchesNodeAddress))
				{
					toBeAdded.Add(nodeMatcher.node);
				}
			}

			// Removals and additions are gathered first and applied only after both loops, so
			// network.Nodes is not changed while it is being enumerated.
			foreach (NetworkNode node in toBeRemoved)
			{
				network.RemoveNode(node);
			}

			foreach (ZigbeeNode node in toBeAdded)
			{
				DeviceNode deviceNode = BuildDeviceNode(node);
				network.AddNode(deviceNode);
			}
		}
	}
}
