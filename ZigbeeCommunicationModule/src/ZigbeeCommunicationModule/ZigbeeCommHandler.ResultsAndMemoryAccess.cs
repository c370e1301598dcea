/*
 * Turns the adapter's asynchronous callbacks into blocking calls and group-change results. Read,
 * Write and identify issue an adapter request and then wait on _waitPulse. The matching response
 * handler stores its outcome in a shared field (_returnData or _identifySuccessful) and pulses to
 * release that wait. Zone add and remove results come back through NetworkReset handlers that read
 * pending-operation fields set elsewhere, update the zone model, and raise a ResultEventArgs
 * event. Each one-shot handler detaches itself before doing its work.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.EventArgs;

// ReSharper disable RedundantAssignment

namespace ZigbeeCommunicationModule
{
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, ICommAbortControl, IRevealing
    {
        private void HandleAddToZoneResult(object sender, DeviceEventArgs e)
        {
            // Detaching first makes this a one-shot handler, so a later NetworkReset cannot apply
            // the same add again.
            _adapter.NetworkReset -= HandleAddToZoneResult;
            var result = BoolConverter.IsSuccess(e.Result);
            if (!result)
            {
                // On failure, a coordinator zone that still has no nodes is taken off the network.
                if (!_zoneToAddDeviceTo.HasNodes && IsCoordinatorNode(_zoneToAddDeviceTo))
                    _networkToAddZoneTo?.RemoveGroup(_zoneToAddDeviceTo);
            }
            else
            {
                // When the device is moving between zones, it leaves the old zone before it joins
                // the new one, so it never sits in both.
                if (_zoneToRemoveFrom != null)
                {
                    RemoveNodeFromZone(_zoneToRemoveFrom, _deviceToAddToZone);
                    _zoneToRemoveFrom = null;
                }
                _zoneToAddDeviceTo.AddNode(_deviceToAddToZone);
            }

            _zoneToAddDeviceTo = null;
            _deviceToAddToZone = null;
            ResetAndRaiseDeviceAdded(result);
        }

        private void HandleRemoveFromZoneResult(object sender, DeviceEventArgs e)
        {
            // The pending removal fields are cleared only on success. After a failure they stay
            // set until something else overwrites them.
            _adapter.NetworkReset -= HandleRemoveFromZoneResult;
            var result = BoolConverter.IsSuccess(e.Result);
            if (result)
            {
                RemoveNodeFromZone(_zoneToRemoveFrom, _deviceToRemove);
                _zoneToRemoveFrom = null;
                _deviceToRemove = null;
            }
            RaiseDeviceRemovedFromGroup(result);
        }

        private void OnRemoveResultReceived(object sender, DeviceEventArgs e)
        {
            // The result must be stored before Pulse, or the released waiter could read a stale
            // value.
            _removeResult = BoolConverter.IsSuccess(e.Result);
            _waitPulse.Pulse();
        }

        private void RaiseGroupsQueried(bool result)
        {
            groupsQueriedHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void ResetAndRaiseDeviceAdded(bool result)
        {
            _networkToAddZoneTo = null;
            _deviceToAddToZone = null;
            _zoneToAddDeviceTo = null;
            deviceAddedToGroupHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseDeviceRemovedFromGroup(bool result)
        {
            deviceRemovedFromGroupHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        private void RaiseGroupRemoved(bool result)
        {
            groupRemovedHandler?.Invoke(this, new ResultEventArgs(result, null, null));
        }

        /// <summary>
        /// A request is sent only for a coordinator node that has a device address while the
        /// adapter is Ready. Otherwise it returns Fail with a buffer of the requested length at
        /// once; for example, nrOfBytes 4 gives a 4-byte array. On the sent path, _returnData is
        /// shared with Write and filled by OnReadResponse before the wait is released.
        /// </summary>
        public CommunicationData Read(NetworkNode node, ushort memoryBank, ushort address, byte nrOfBytes)
        {
            if (IsCoordinatorNode(node) == false || HasDeviceAddress(node) == false ||
                _adapter.NetworkStatus != AdapterInfo.Ready)
            {
                _returnData = new CommunicationData(CommunicationResult.Fail, new byte[nrOfBytes]);
                return _returnData;
            }
            var zigbeeNode = CreateDeviceInfo(node as DeviceNode);
            _adapter.ReadMemory(zigbeeNode, memoryBank, address, nrOfBytes);
            _waitPulse.Wait();
            return _returnData;
        }

        /// <summary>
        /// Only adapter readiness is checked here. When the adapter is not Ready, the Fail result
        /// carries the caller's own data array back.
        /// </summary>
        public CommunicationData Write(NetworkNode node, ushort memoryBank, ushort address, byte[] data)
        {
            var zigbeeNode = CreateDeviceInfo(node as DeviceNode);
            if (_adapter.NetworkStatus == AdapterInfo.Ready)
            {
                _adapter.WriteMemory(zigbeeNode, memoryBank, address, data);
                _waitPulse.Wait();
            }
            else
            {
                _returnData = new CommunicationData(CommunicationResult.Fail, data);
            }

            return _returnData;
        }

        /// <summary>
        /// A null payload from the adapter becomes a one-element array, the same default the
        /// constructor applies.
        /// </summary>
        private void OnReadResponse(object sender, MemoryBankEventArgs e)
        {
            if(e.Data == null)
                _returnData = new CommunicationData(ResultExtensions.ToCommunicationResult(e.Result), new byte[1]);
            else
                _returnData = new CommunicationData(ResultExtensions.ToCommunicationResult(e.Result), e.Data);
            _waitPulse.Pulse();
        }

        private void OnWriteResponse(object sender, RemoveEventArgs e)
        {
            if(e.Data == null)
                _returnData = new CommunicationData(ResultExtensions.ToCommunicationResult(e.Result), new byte[1]);
            else
                _returnData = new CommunicationData(ResultExtensions.ToCommunicationResult(e.Result), e.Data);
            _waitPulse.Pulse();
        }

        public bool Reveal(NetworkNode node)
        {
            var networkNode = node;
            // The looked-up resource string is passed to ValidateNodeNotNull together with the
            // node.
            var doc = ResourceLookup.GetString(18138);
            ValidateNodeNotNull(networkNode, doc);

            if (SupportsRevealing(node) == false)
                return false;
            // Zone-addressed nodes are identified as a group; every other supported node is
            // identified as a single device.
            return HasZoneAddress(node) ? StartGroupIdentify(node) : IdentifyDevice(node);
        }

        public bool SupportsRevealing(NetworkNode node)
        {
            // The coordinator check comes first, so a node outside the coordinator is rejected
            // even if it has an address.
            if (IsCoordinatorNode(node) == false)
                return false;
            if (HasDeviceAddress(node))
                return true;
            return HasZoneAddress(node);
        }

        private bool StartGroupIdentify(NetworkNode group)
        {
            var zigbeeZoneAddress = group.Address as ZigbeeZoneAddress;
            // Both early returns exit before subscribing or waiting, so no pulse is needed on
            // these paths.
            if (zigbeeZoneAddress == null)
                return false;
            if (_adapter.NetworkStatus != AdapterInfo.Ready)
                return false;

            // The handler is subscribed before the request is sent, so a fast response is not
            // missed.
            _adapter.NodeStatusChanged += OnIdentifyResponse;
            _adapter.IdentifyGroup(zigbeeZoneAddress.NetworkAddress.Address, zigbeeZoneAddress.ZoneId, (ushort) ConstantProvider.yj(14));
            _waitPulse.Wait();
            return _identifySuccessful;
        }

        private void OnIdentifyResponse(object sender, DeviceEventArgs zigbeeResultEventArgs)
        {
            _adapter.NodeStatusChanged -= OnIdentifyResponse;
            // Only Result.OK counts as success; any other result makes the identify call return
            // false.
            _identifySuccessful = zigbeeResultEventArgs.Result == Result.OK;
            _waitPulse.Pulse();
        }

        private bool IdentifyDevice(NetworkNode device)
        {
            // The device info is built before the readiness check, so it is created even when the
            // call returns false.
            var deviceNode = CreateDeviceInfo(device as DeviceNode);

            if (_adapter.NetworkStatus != AdapterInfo.Ready)
                return false;

            _adapter.NodeStatusChanged += OnIdentifyResponse;
            _adapter.IdentifyNode(deviceNode, (ushort) ConstantProvider.yj(14));
            _waitPulse.Wait();
            return _identifySuccessful;
        }
    }
}
