/*
 * Answers coordinator requests from fixed in-memory data. The constructor builds a table of
 * one-byte memory records, keyed by addresses from ComposeMemoryAddress, which ReadMemoryBank
 * searches. LoadMockNetwork fills the node, zone and network collections, which
 * ResolveControlZoneId and ResetNode then read, and ClearAll empties those three but leaves the
 * memory table intact. Several operations block the caller with Thread.Sleep and then report
 * Result.OK through events. Three PermitJoin overloads and RegisterControlArea throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZigbeeCommunicationModule;
using ZigbeeCommunicationModule.Properties;

internal partial class DeviceClient : IZigbeeCoordinator
{
    public DeviceClient()
    {
        _nodes = new Dictionary<ulong, ZigbeeNode>();
        _networks = new List<ulong>();
        _deviceZoneInfo = new Dictionary<ulong, ZoneIdPair>();
        // These five events start with empty delegates, so they can be raised without a null
        // check. ControlZoneIdObtained, VersionNumber, DeviceResetted and Identified are not set
        // here, so the methods below check them for null first.
        ConnectionStatusChanged = delegate { };
        AddedToControlArea = delegate { };
        ControlAreaQueryResult = delegate { };
        ControlAreaProfileObtained = delegate { };
        ControlAreaProfileDefined = delegate { };
        // Each key is a bank address built by ComposeMemoryAddress and maps to a list of records.
        // Every record added here has NumberOfBytes 1, so ReadMemoryBank finds one only when it is
        // asked for exactly one byte.
        _memoryBankMockData = new Dictionary<ushort, List<MemoryRecord>>();
        {
            var records = new List<MemoryRecord>();
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(8), 1, new byte[] { (byte)ConstantProvider.yj(8) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(30), 1, new byte[] { (byte)ConstantProvider.yj(31) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(1), 1, new byte[] { 1 }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(2), 1, new byte[] { (byte)ConstantProvider.yj(6) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(32), 1, new byte[] { (byte)ConstantProvider.yj(30) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(33), 1, new byte[] { (byte)ConstantProvider.yj(10) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(34), 1, new byte[] { 0 }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(35), 1, new byte[] { 0 }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(36), 1, new byte[] { 1 }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(37), 1, new byte[] { (byte)ConstantProvider.yj(7) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(38), 1, new byte[] { (byte)ConstantProvider.yj(5) }));
            // Dictionary.Add throws on a repeated key, so each composed bank address added in this
            // constructor must be distinct.
            _memoryBankMockData.Add(ComposeMemoryAddress(ConstantProvider.yj(14), ConstantProvider.yj(29)), records);
        }

        {
            var records = new List<MemoryRecord>();
            records.Add(new MemoryRecord(0x00, 1, new byte[] { (byte)ConstantProvider.yj(40) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(5), 1, new byte[] { (byte)ConstantProvider.yj(26) }));
            _memoryBankMockData.Add(ComposeMemoryAddress(ConstantProvider.yj(14), ConstantProvider.yj(39)), records);
        }

        {
            var records = new List<MemoryRecord>();
            records.Add(new MemoryRecord(0x00, 1, new byte[] { (byte)ConstantProvider.yj(42) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(5), 1, new byte[] { 1 }));
            _memoryBankMockData.Add(ComposeMemoryAddress(ConstantProvider.yj(14), ConstantProvider.yj(41)), records);
        }

        {
            var records = new List<MemoryRecord>();
            records.Add(new MemoryRecord(0x00, 1, new byte[] { (byte)ConstantProvider.yj(8) }));
            records.Add(new MemoryRecord((ushort)ConstantProvider.yj(5), 1, new byte[] { 1 }));
            _memoryBankMockData.Add(ComposeMemoryAddress(ConstantProvider.yj(14), ConstantProvider.yj(43)), records);
        }
    }

    /// <summary>
    /// Picks a zone id for the node's address and reports it through ControlZoneIdObtained. For
    /// example, the third node loaded by LoadMockNetwork holds ZoneIdPair(1, yj(7)), so ocGroup
    /// yields 1 and any other kind yields yj(7).
    /// </summary>
    private void ResolveControlZoneId(ControlAreaNode2 node, GroupKind kind)
    {
        // This default is reported for any node address that has no entry in _deviceZoneInfo, for
        // example after ClearAll.
        ushort zoneId = (ushort)ConstantProvider.yj(25);
        if (_deviceZoneInfo.ContainsKey(node.aeg.adx))
        {
            ZoneIdPair zoneInfo = _deviceZoneInfo[node.aeg.adx];
            zoneId = kind == GroupKind.ocGroup ? zoneInfo.ControlZoneId : zoneInfo.AlternateZoneId;
        }
        // The sleep comes before the handler check, so the caller is blocked even when nobody
        // listens.
        Thread.Sleep(ConstantProvider.yj(26));
        if (ControlZoneIdObtained == null)
        {
            return;
        }

        ControlZoneIdObtained(this, new ControlAreaEventArgs(zoneId, ZigbeeCommunicationModule.Result.OK));
    }

    public void BindNode(ZigbeeNode node, ulong extendedPanId)
    {
        // Only the node's address and the PAN id are passed on; the node object itself is not
        // stored here.
        oh(node.adx, extendedPanId);
    }

    public void PermitJoin(
        bool startButtonLink,
        ulong extendedPanId)
    {
        throw new NotSupportedException();
    }

    public void PermitJoin(
        bool startButtonLink,
        ulong extendedPanId,
        uint linkPeriod)
    {
        throw new NotSupportedException();
    }

    public void PermitJoin(
        bool startButtonLink,
        ulong extendedPanId,
        ControlAreaProfile2 controlAreaProfile)
    {
        throw new NotSupportedException();
    }

    public void AddNodeToArea(
        ZigbeeNode node,
        ulong extendedPanId,
        ControlAreaProfile2 controlAreaProfile)
    {
        // The control area profile is ignored; this behaves exactly like BindNode.
        oh(node.adx, extendedPanId);
    }

    public void RegisterControlArea(
        ulong extendedPanId,
        ControlAreaProfile2 controlAreaProfile,
        uint capabilities)
    {
        throw new NotSupportedException();
    }

    public void Stop()
    {
        // Reports a fixed version string from the resources and changes no state.
        if (VersionNumber != null)
        {
            VersionNumber(this, new VersionNumberEventArgs(Resources.MockVersionNumber, ZigbeeCommunicationModule.Result.OK));
        }
    }

    /// <summary>
    /// Resets a node in the network.
    /// </summary>
    /// <param name="node">node to be reset.</param>
    public void ResetNode(ZigbeeNode node)
    {
        // The indexer throws KeyNotFoundException when the address is not in _nodes, for example
        // before LoadMockNetwork or after ClearAll, and then no event is raised. The stored
        // instance is the one changed, not necessarily the argument.
        _nodes[node.adx].ady = 0;
        if (DeviceResetted != null)
        {
            DeviceResetted(this, new DeviceEventArgs(ZigbeeCommunicationModule.Result.OK));
        }
    }

    public void ReadNodeInfo(ZigbeeNode zigBeeNode)
    {
        int mockDelay = ConstantProvider.yj(21);
        Thread.Sleep(mockDelay);
        // A null node still waits the full delay but raises no event. Any non-null node gets the
        // same canned device info.
        if (zigBeeNode != null)
        {
            DeviceInfoReturned(
                this,
                new DeviceInfoEventArgs2(
                    ZigbeeDeviceInfo.mwOnly,
                    true,
                    Resources.MockDeviceInfo,
                    ZigbeeCommunicationModule.Result.OK));
        }
    }

    public void ReadNodeStatus(ZigbeeNode zigBeeNode)
    {
        int mockDelay = ConstantProvider.yj(21);
        Thread.Sleep(mockDelay);
        // As in ReadNodeInfo, the reply does not depend on which node is asked.
        if (zigBeeNode != null)
        {
            SwVersionReturned(this, new SwVersionEventArgs(Resources.MockSoftwareVersion, ZigbeeCommunicationModule.Result.OK));
        }
    }

    private void ClearAll()
    {
        _nodes.Clear();
        _deviceZoneInfo.Clear();
        _networks.Clear();
    }

    /// <summary>
    /// Adds four nodes, each with a zone pair under the same address, plus network 1. A second call
    /// without ClearAll throws on Dictionary.Add, because the keys repeat.
    /// </summary>
    private void LoadMockNetwork()
    {
        DeviceCategory macCapabilities = 0;
        ZigbeeDeviceInfo deviceInfo = ZigbeeDeviceInfo.mwOnly;
        ZigbeeNode node = new ZigbeeNode(1, 0, macCapabilities, deviceInfo.ToString(), Resources.MockNode1, false);
        _nodes.Add(node.adx, node);
        _deviceZoneInfo.Add(node.adx, new ZoneIdPair(1, 1));

        deviceInfo = ZigbeeDeviceInfo.legacyMwOnly;
        node = new ZigbeeNode((ulong)ConstantProvider.yj(2), 1, macCapabilities, deviceInfo.ToString(), Resources.MockNode2, false);
        _nodes.Add(node.adx, node);
        _deviceZoneInfo.Add(node.adx, new ZoneIdPair(0, 0));

        deviceInfo = ZigbeeDeviceInfo.evalKit;
        node = new ZigbeeNode((ulong)ConstantProvider.yj(27), 1, macCapabilities, deviceInfo.ToString(), Resources.MockNode3, false);
        _nodes.Add(node.adx, node);
        _deviceZoneInfo.Add(node.adx, new ZoneIdPair(1, (ushort)ConstantProvider.yj(7)));

        deviceInfo = ZigbeeDeviceInfo.evalBoard;
        node = new ZigbeeNode((ulong)ConstantProvider.yj(28), 0, macCapabilities, deviceInfo.ToString(), Resources.MockNode4, false);
        _nodes.Add(node.adx, node);
        _deviceZoneInfo.Add(node.adx, new ZoneIdPair((ushort)ConstantProvider.yj(7), 1));

        _networks.Add(1);
    }

    private void NotifyIdentified(ZigbeeCommunicationModule.Result result)
    {
        if (Identified == null)
        {
            return;
        }
        Identified(this, new DeviceEventArgs(result));
    }

    #region Membermock
    /// <summary>
    /// An unknown bank returns a zeroed buffer of the requested length with OK. In a known bank,
    /// Single needs exactly one record matching both address and length. If none or several match,
    /// it throws, and the catch returns a zeroed buffer with Failed. Reading two bytes from any
    /// bank built here therefore fails.
    /// </summary>
    internal Result ReadMemoryBank(ushort memoryBank, ushort address, byte numberOfBytes, out byte[] result)
    {
        if (!_memoryBankMockData.ContainsKey(memoryBank))
        {
            result = new byte[numberOfBytes];
            return ZigbeeCommunicationModule.Result.OK;
        }
        try
        {
            List<MemoryRecord> bankOfMemory = _memoryBankMockData[memoryBank];
            // The stored array itself is returned, so changes the caller makes to it also change
            // the table.
            result = bankOfMemory.Where(record => record.Address == address && record.NumberOfBytes == numberOfBytes).Select(record => record.Data).Single();
            return ZigbeeCommunicationModule.Result.OK;
        }
        catch (Exception)
        {
            result = new byte[numberOfBytes];
            return ZigbeeCommunicationModule.Result.Failed;
        }
    }

    private static ushort ComposeMemoryAddress(int memoryBank, int subMemoryBank)
    {
        // The bank goes into the high bits and the sub-bank into the low bits. The cast to ushort
        // drops any bits above the sixteenth.
        return (ushort)((memoryBank << ConstantProvider.yj(10)) + subMemoryBank);
    }

    /// <summary>
    /// One stored reply, found by Address and NumberOfBytes. The setters are private, so a record
    /// cannot be reassigned after construction, but its Data array contents can still change.
    /// </summary>
    private class MemoryRecord
    {
        internal MemoryRecord(ushort address, byte numberOfBytes, byte[] result)
        {
            Address = address;
            NumberOfBytes = numberOfBytes;
            Data = result;
        }

        internal ushort Address { get; private set; }
        internal byte NumberOfBytes { get; private set; }
        internal byte[] Data { get; private set; }
    }
    #endregion Membermock
}
