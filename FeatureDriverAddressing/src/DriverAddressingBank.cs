/*
 * Reads and writes a node's DMX address and grouping settings in one memory bank and turns each
 * reply into a row of the feature data tables. Reads go through the base ReadMemoryBank with one
 * callback per field. The group size callback stores its value in _groupSize, and the group
 * address callback pairs that value with the address to form one grouping row. Every write is
 * wrapped in an unlock, write and lock sequence on the same bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class DriverAddressingBank : FeatureMemoryHandler
{
    internal DriverAddressingBank(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)MemoryMap.me(11),
        };
    }

    #region Get memory bank values

    protected override void ReadGroupingSettings(NetworkNode node)
    {
        // The size read is issued before the address read because OnGroupAddressRead builds its
        // row from whatever _groupSize holds when the address reply is handled.
        ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(9), (byte)MemoryMap.me(1), message => OnGroupSizeRead(message), node);
        ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(7), (byte)MemoryMap.me(1), message => OnGroupAddressRead(message), node);
    }

    protected override void ReadDmxAddress(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(12), (byte)MemoryMap.me(0), message => OnDmxAddressRead(message), node);
    }

    #endregion

    #region Set memory bank values

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        var data = new byte[MemoryMap.me(0)];
        // The address is split across two bytes: the shifted upper part goes to one index and the
        // masked low part to the other. OnDmxAddressRead reverses this with a left shift and an
        // OR.
        data[MemoryMap.me(2)] = (byte)((dmxAddress >> MemoryMap.me(5)) & MemoryMap.me(10));
        data[MemoryMap.me(1)] = (byte)(dmxAddress & MemoryMap.me(10));
        UnlockMemoryBank((ushort)MemoryMap.me(11), node);
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(12), data, node);
        LockMemoryBank((ushort)MemoryMap.me(11), node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryMap.me(11), node);
        // Each value is cast to byte, so only its low eight bits are written, and the address is
        // written before the size.
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(7), new byte[]
        {
            (byte)groupAddress
        }, node);
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(9), new byte[]
        {
            (byte)groupSize
        }, node);
        LockMemoryBank((ushort)MemoryMap.me(11), node);
    }

    #endregion

    #region Message Handlers

    protected void OnDmxAddressRead(CommunicationMessage message)
    {
        AddDmxAddressRow(((message.Data[MemoryMap.me(2)] << MemoryMap.me(5)) | message.Data[MemoryMap.me(1)]));
    }

    protected void OnGroupSizeRead(CommunicationMessage message)
    {
        _groupSize = message.Data[MemoryMap.me(2)];
    }

    protected void OnGroupAddressRead(CommunicationMessage message)
    {
        AddGroupingRow(_groupSize, (int)message.Data[MemoryMap.me(2)]);
    }

    #endregion

    #region Feature data updates

    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[]
        {
            groupSize, groupAddress
        });
    }

    protected void AddDmxAddressRow(int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[]
        {
            groupAddress
        });
    }

    #endregion
}
