/*
 * Manages Zigbee occupancy and multiway control zones: cached DeviceNode entries become ZigbeeNode
 * descriptions, the adapter is asked to add or set zones, and zones are cached per kind, keyed by
 * zone id. AddDeviceToGroup blocks on _waitPulse until HandleGroupQueryResponse stores the result
 * and group id and pulses, so that response has to arrive on another thread.
 * HandleAddToZoneResponse continues a zone addition from fields set elsewhere (_deviceToAddToZone,
 * _networkToAddZoneTo, _requestedGroupType), creating or reusing the zone before calling
 * AddDeviceToZone. Adapter requests are skipped whenever the adapter is not Ready.
 */
using System;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace ZigbeeCommunicationModule
{
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, IZigbeeExtension, IRevealing
    {
        /// <summary>
        /// Returns false, without touching the adapter, when the node has no Zigbee device address
        /// or the adapter is not Ready; otherwise it passes the device's network address to
        /// CloseNetwork and returns true without waiting for any outcome.
        /// </summary>
        private bool RemoveNodeFromNetwork(NetworkNode node)
        {
            var address = node.Address as ZigbeeDeviceAddress;
            if (address == null)
            {
                return false;
            }
            if (_adapter.NetworkStatus != AdapterInfo.Ready)
            {
                return false;
            }
            
            _adapter.CloseNetwork(address.NetworkAddress.Address);

            return true;
        }

        /// <summary>
        /// Returns true on every path, so a failure is seen only through
        /// ResetAndRaiseDeviceAdded(false) or the later adapter result.
        /// </summary>
        private bool AddDeviceToZone(ZigbeeNode dev, ushort zoneId, GroupKind kind)
        {
            var controlNode = new ControlAreaNode2(dev, _defaultProfile);

            if (_adapter.NetworkStatus != AdapterInfo.Ready)
            {
                ResetAndRaiseDeviceAdded(false);
                return true;
            }

            // The handler is attached before SetControlZone so it is already listening when the
            // adapter reports back.
            _adapter.NetworkReset += HandleAddToZoneResult;
            _adapter.SetControlZone(controlNode, kind, zoneId);

            return true;
        }

        #region IDiscover

        /// <summary>
        /// Returns false only when the device or zone address check fails; after that it remembers
        /// the pair in _deviceToRemove and _zoneToRemoveFrom and sends SetControlZone with zone id
        /// 0 for the zone's kind.
        /// </summary>
        private bool RemoveDeviceFromZone(NetworkNode device, NetworkNode zone)
        {
            if (!HasDeviceAddress(device))
            {
                return false;
            }
            if (!HasZoneAddress(zone))
            {
                return false;
            }

            _deviceToRemove = device;
            _zoneToRemoveFrom = zone;

            var zoneAddress = zone.Address as ZigbeeZoneAddress;
            if (zoneAddress == null)
            {
                return true;
            }

            // ToGroupKind throws ArgumentOutOfRangeException for any Type other than Occupancy or
            // MultiWay.
            var groupKind = ToGroupKind((GroupType)zoneAddress.Type);

            var dev = CreateDeviceInfo(device as DeviceNode);
            var controlNode = new ControlAreaNode2(dev, _defaultProfile);

            if (_adapter.NetworkStatus != AdapterInfo.Ready)
            {
                ResetAndRaiseDeviceAdded(false);
                return true;
            }

            _adapter.SetControlZone(controlNode, groupKind, 0);

            return true;
        }

        #endregion

        #region IDeviceInfo

        /// <summary>
        /// Returns null unless both the address and the node info are the Zigbee variants.
        /// </summary>
        private ZigbeeNode CreateDeviceInfo(DeviceNode node)
        {
            var address = node.Address as ZigbeeDeviceAddress;
            var nodeInfo = node.NodeInfo as ZigbeeNodeInfo;

            if (address == null || nodeInfo == null)
            {
                return null;
            }

            // With an empty DeviceType list the category keeps its default value; otherwise only
            // the first entry is used.
            var type = default(DeviceCategory);

            if (node.DeviceType.Any())
            {
                type = ZigbeeTypeExtensions.ToDeviceInfo(node.DeviceType[0]);
            }

            var device = new ZigbeeNode(address.Address, address.NetworkAddress.Address, type, node.Name, node.Version,
                nodeInfo.InterPanScanResult);

            return device;
        }

        private bool AddDeviceToGroup(DeviceNode dev, GroupKind kind)
        {
            // Cleared first so the result read after the wait reflects only the response to this
            // request.
            _groupQueryResult = false;

            var device = CreateDeviceInfo(dev);
            var controlNode = new ControlAreaNode2(device, _defaultProfile);

            var address = dev.Address as ZigbeeDeviceAddress;
            if (address == null)
            {
                return false;
            }

            // The device's network address serves as the pan id of any zone created for it.
            var panId = address.NetworkAddress.Address;

            if (_adapter.NetworkStatus != AdapterInfo.Ready)
            {
                return false;
            }

            _adapter.AddControlZone(controlNode, kind);

            // Blocks here until HandleGroupQueryResponse pulses.
            _waitPulse.Wait();

            var result = _groupQueryResult;
            if (!result)
            {
                return result;
            }

            // A zone id of 0 means no zone was assigned: for example a success with GroupId 0
            // returns true but caches nothing.
            if (_groupQueryResult && _zoneId != 0)
            {
                var zone = GetOrCreateZone(panId, _zoneId, kind);
                zone.AddNode(dev);
            }

            result &= _groupQueryResult;
            return result;
        }

        /// <summary>
        /// Changes only the cached tree, not the devices.
        /// </summary>
        private void RemoveNodeFromZone(NetworkNode zoneToRemoveFrom, NetworkNode deviceToRemove)
        {
            //Modify the cache
            zoneToRemoveFrom.RemoveNode(deviceToRemove);
            // A zone that still has members stays attached to its network.
            if (zoneToRemoveFrom.Nodes.Any())
            {
                return;
            }
            foreach (var n in _rootNode.Nodes)
            {
                // SingleOrDefault throws if one network node holds two groups with an equal
                // address; the group is detached from the first node that has it.
                var group = n.Groups.SingleOrDefault(x => x.Address.Equals(zoneToRemoveFrom.Address));
                if (group != null)
                {
                    n.RemoveGroup(group);
                    return;
                }
            }
        }

        #endregion

        #region IGrouping

        private NetworkNode GetOrCreateZone(ulong panId, ushort zoneId, GroupKind kind)
        {
            // Occupancy kinds use _occupancyZones and every other kind uses _multiwayZones.
            var zones = kind == GroupKind.OccupancyControlZone ? _occupancyZones : _multiwayZones;

            // Zone id 0 yields null instead of a cached zone.
            if (zoneId == 0)
            {
                return null;
            }

            NetworkNode zone;
            if (zones.ContainsKey(zoneId))
            {
                zone = zones[zoneId];
            }
            else
            {
                zone = new NetworkNode(ProtocolType.Zigbee);

                // ToGroupType throws for kinds other than multiway and occupancy, so nothing is
                // cached for them.
                zone.Address = new ZigbeeZoneAddress(panId, zoneId, ToGroupType(kind));
                zone.Name = "tdc";
                zone.MemorybankType = MemorybankType.Volatile;
                // The name ends with the id as four uppercase hex digits, so zoneId 26 gives
                // "tdc001A".
                zone.Name += zoneId.ToString("X4");
                zone.SupportsMemoryBanks = false;

                zones.Add(zoneId, zone);
            }            

            return zone;
        }

        private GroupType ToGroupType(GroupKind kind)
        {
            if (kind == GroupKind.MultiwayControlZone)
            {
                return GroupType.MultiWay;
            }
            if (kind == GroupKind.OccupancyControlZone)
            {
                return GroupType.Occupancy;
            }
            // GroupType has no Unknown member, so any other kind throws, like ToGroupKind.
            throw new ArgumentOutOfRangeException("kind");
        }

        private GroupKind ToGroupKind(GroupType type)
        {
            switch (type)
            {
                case GroupType.Occupancy:
                    return GroupKind.OccupancyControlZone;
                case GroupType.MultiWay:
                    return GroupKind.MultiwayControlZone;
            }

            throw new ArgumentOutOfRangeException("type");
        }

        #endregion

        #region Event Handling

        private void HandleGroupQueryResponse(object sender, ControlAreaEventArgs e)
        {
            // Result and group id are stored before Pulse so the waiting AddDeviceToGroup reads
            // both.
            _groupQueryResult = BoolConverter.IsSuccess(e.Result);
            _zoneId = e.GroupId;
            _waitPulse.Pulse();
        }

        private void HandleAddToZoneResponse(object sender, ControlAreaEventArgs e)
        {
            var success = BoolConverter.IsSuccess(e.Result);
            // A failed result or group id 0 ends the addition with a false DeviceAdded report.
            if (!success || e.GroupId == 0)
            {
                ResetAndRaiseDeviceAdded(false);
                return;
            }

            GroupKind kind = ToGroupKind(_requestedGroupType);

            ZigbeeNode device = CreateDeviceInfo(_deviceToAddToZone as DeviceNode);

            // The zone is created only when the target network has a Zigbee network address.
            var networkAddress = _networkToAddZoneTo.Address as ZigbeeNetworkAddress;
            if (networkAddress != null)
            {
                _zoneToAddDeviceTo = GetOrCreateZone(networkAddress.Address, e.GroupId, kind);
            }

            _networkToAddZoneTo.AddGroup(_zoneToAddDeviceTo);

            // On success the device is then assigned to the returned group id through
            // SetControlZone.
            if (!AddDeviceToZone(device, e.GroupId, kind))
            {
                ResetAndRaiseDeviceAdded(false);
            }
        }

        #endregion
    }
}
