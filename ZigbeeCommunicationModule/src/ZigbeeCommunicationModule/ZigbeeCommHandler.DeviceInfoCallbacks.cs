/*
 * Adapter callbacks for the Zigbee handler write device details and network membership changes
 * into the handler's shared fields and report each outcome as a result event. GetDeviceInfo starts
 * a node read through _adapter only when the adapter's network status matches a constant;
 * otherwise it reports at once. The info and version callbacks each unsubscribe themselves, write
 * into the shared _tempNode, fold their result into _deviceInfoGatherSuccessful and pulse
 * _waitPulse. The membership callbacks act on the shared _selectedDevice and _selectedNetwork
 * fields. The private Raise helpers wrap a bool in event args and invoke a handler only if one is
 * attached.
 */
using System;
using System.Linq;
using NetworkLayout;
using ZigbeeIoLib;
using IDiscover = CommLayerInterface.IDiscover;
using IGrouping = CommLayerInterface.IGrouping;
using IDeviceInfo = CommLayerInterface.IDeviceInfo;
using StringEventArgs = CommLayerInterface.StringEventArgs;
using DeviceInfoEventArgs = CommLayerInterface.DeviceInfoEventArgs;
using ResultEventArgs = Utility.EventArgs.ResultEventArgs;
using CommLayerInterface;
using Utility.EventArgs;
using Utility;


namespace ZigbeeCommunicationModule
{
    public partial class ZigbeeCommHandler : ICommHandler
    {
        /// <summary>
        /// Backed by softwareVersionHandler, so subscribers here are the ones
        /// HandleSwVersionReturned detaches from.
        /// </summary>
        public event EventHandler<StringEventArgs> SwVersionReturned
        {
            add { softwareVersionHandler += value; }
            remove { softwareVersionHandler -= value; }
        }

        public event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned
        {
            add { deviceInfoHandler += value; }
            remove { deviceInfoHandler -= value; }
        }

        /// <summary>
        /// Checks the node, then either starts an asynchronous read whose answer arrives through an
        /// adapter event, or raises a device-info result with false at once.
        /// </summary>
        public void GetDeviceInfo(NetworkNode node)
        {
            ValidateNodeNotNull(node, ResourceLookup.GetString(18421));
            ValidateDeviceNode(node);

            var nodeInfo = CreateDeviceInfo(node as DeviceNode);

            if ((int)_adapter.NetworkStatus == ConstantProvider.yj(7))
            {
                // The handler is attached before ReadNodeInfo so that a response raised during the
                // call is not missed.
                _adapter.ZoneRemoved += HandleDeviceInfoResponse;
                _adapter.ReadNodeInfo(nodeInfo);
                return;
            }

            RaiseDeviceInfo((ZigbeeDeviceInfo)ConstantProvider.yj(11), false, string.Empty);
        }

        #region Call-backs

        /// <summary>
        /// Runs once per subscription because it detaches itself first, so a later read must
        /// subscribe again.
        /// </summary>
        private void HandleDeviceInfoReturned(object sender, DeviceInfoEventArgs2 deviceInfoEventArgs)
        {
            _adapter.ZoneRemoved -= HandleDeviceInfoReturned;

            // The &= keeps the gather flag false once any step has failed, even if later steps
            // succeed.
            _deviceInfoGatherSuccessful &= BoolConverter.IsSuccess(deviceInfoEventArgs.Result);
            // Memory-bank fields are reset first, so a failed read leaves the node marked as not
            // supporting banks.
            _tempNode.SupportsMemoryBanks = false;
            _tempNode.MemorybankType = default(MemorybankType);

            if (BoolConverter.IsSuccess(deviceInfoEventArgs.Result))
            {
                //Gets the model identifier
                string data = NormalizeModelIdentifier(deviceInfoEventArgs.ModelIdentifier);

                //Set node name
                _tempNode.Name = data != null ? $"{data} : {MapDeviceInfo(deviceInfoEventArgs.DeviceInfo)}" : MapDeviceInfo(deviceInfoEventArgs.DeviceInfo).ToString();
                //Set Tag stuff
                _tempNode.SupportsMemoryBanks = deviceInfoEventArgs.SupportsMemoryBanks;
                // A device with memory-bank support is given the Spi bank type; a non-supporting
                // device keeps the default type set above.
                if (_tempNode.SupportsMemoryBanks) _tempNode.MemorybankType = MemorybankType.Spi;

                ((ZigbeeNodeInfo)_tempNode.NodeInfo).ModelIdentifier = deviceInfoEventArgs.ModelIdentifier;

                //If we got an DeviceNode
                if (_tempNode is DeviceNode node)
                {
                    node.NameRead = true;
                }
            }

            //Pulse wait trigger
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Detaches itself, then records the version only on success and only if _tempNode is a
        /// DeviceNode.
        /// </summary>
        private void HandleSwVersionReturned(object sender, StringEventArgs eventArgs)
        {
            SwVersionReturned -= HandleSwVersionReturned;

            _deviceInfoGatherSuccessful &= eventArgs.Result;

            if (eventArgs.Result && _tempNode is DeviceNode node)
            {
                node.VersionRead = true;
                node.Version = eventArgs.Value;
            }

            //Pulse wait trigger
            _waitPulse.Pulse();
        }

        /// <summary>
        /// On success a DeviceNode is first taken out of its network; the selected node is then
        /// added under _unassignedNode whatever its type.
        /// </summary>
        private void HandleDeviceUnassigned(object sender, DeviceEventArgs e)
        {
            bool status = BoolConverter.IsSuccess(e.Result);

            if (status)
            {
                if (_selectedDevice is DeviceNode device)
                    RemoveDeviceFromNetwork(device);

                _unassignedNode.AddNode(_selectedDevice);
            }

            RaiseUnassignedResult(status);
        }

        /// <summary>
        /// A failed result is reported through the device-removed result, and no node is looked up.
        /// </summary>
        private void HandleNodeCreated(object sender, DeviceEventArgs2 e)
        {
            if (!BoolConverter.IsSuccess(e.Result))
            {
                RaiseDeviceRemovedResult(false);
                return;
            }

            // The node is looked up or created from the PanId in the event, then passed with the
            // selected device to AssignDeviceToNetwork.
            var unassignedDevice = FindOrCreateNode(e.PanId);

            AssignDeviceToNetwork(_selectedDevice as DeviceNode, unassignedDevice);
        }

        private void HandleDeviceRemoved(object sender, DeviceEventArgs e)
        {
            bool status = BoolConverter.IsSuccess(e.Result);

            if (status)
            {
                AssignDeviceAddress((DeviceNode)_selectedDevice, _selectedNetwork);
            }
            else
            {
                // On failure, an empty selected network is dropped from the root only if it still
                // has a network address.
                if (!_selectedNetwork.HasNodes)
                    if (HasNetworkAddress(_selectedNetwork))
                        _rootNode.RemoveNode(_selectedNetwork);
            }

            RaiseDeviceRemovedResult(status);
        }

        /// <summary>
        /// The AddressMatcher is given the whole event so IsTargetAddress can compare existing
        /// nodes against it.
        /// </summary>
        private void HandleNodeAddRequested(object sender, ButtonEventArgs e)
        {
            var matcher = new AddressMatcher();
            matcher.target = e;

            if (_selectedNetwork == null)
            {
                RaiseNodeAddedResult(false);
                return;
            }

            var networkAddress = _selectedNetwork.Address as ZigbeeNetworkAddress;
            if (networkAddress == null)
            {
                RaiseNodeAddedResult(false);
                return;
            }

            // A node already present with a matching address ends the call without raising any
            // result.
            if (_selectedNetwork.Nodes.Any(matcher.IsTargetAddress))
                return;

            NetworkNode device = new DeviceNode(ProtocolType.Zigbee);
            // The new device takes the network's address together with the IEEE address carried by
            // the event.
            device.Address = new ZigbeeDeviceAddress(networkAddress.Address, e.IeeeAddress);
            device.NodeInfo = new ZigbeeNodeInfo();
            _selectedNetwork.AddNode(device);

            RaiseNodeAddedResult(true);
        }

        private void HandleNetworkRemoved(object sender, DeviceEventArgs e)
        {
            var networkAddress = _selectedNetwork.Address as ZigbeeNetworkAddress;
            if (networkAddress == null)
            {
                RaiseNetworkRemovedResult(false);
                return;
            }

            // The selection is cleared before the event's result is raised, whether that result is
            // success or failure.
            _selectedNetwork = null;

            RaiseNetworkRemovedResult(BoolConverter.IsSuccess(e.Result));
        }

        #endregion

        /// <summary>
        /// Each Raise helper passes nulls for the two extra ResultEventArgs fields, so subscribers
        /// receive only the bool.
        /// </summary>
        private void RaiseUnassignedResult(bool result)
        {
            deviceInfoResultHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseDiscoverResult(bool result)
        {
            areaScannedHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseNetworkRemovedResult(bool result)
        {
            firmwareCompleteHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseNodeAddedResult(bool result)
        {
            deviceJoinedHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseDeviceRemovedResult(bool result)
        {
            deviceAddedHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseAddedToNetwork(bool result, AddedToNetworkStep step)
        {
            addedToNetworkHandler?.Invoke(this, new AddedToNetworkEventArgs(result, step));
        }
    }
}
