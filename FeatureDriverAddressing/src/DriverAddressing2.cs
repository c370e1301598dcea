/*
 * Reads and writes a node's DMX start address and group size and address in one memory bank, and
 * turns replies into rows of the feature data. Each read queues a bank read whose callback decodes
 * the reply bytes. Each write encodes the value and sits between an unlock and a lock of the bank.
 * The group size reply is kept in _groupSize so that the later group address reply is stored in
 * one row with it.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Device;
using Feature;
using Utility;
using Utility.Commands.DeviceInfoCommands;
using NetworkLayout;

internal class DriverAddressing2 : DriverAddressingBase
{
    /// <summary>
    /// The bank number and offsets come from ConstantTable. Being private static, they are seen
    /// only by this class's own methods.
    /// </summary>
    private static ushort MemoryBank { get { return (ushort)ConstantTable.Get(11); } }
    private static byte DmxStartAddressOffset { get { return (byte)ConstantTable.Get(12); } }
    private static byte GroupSizeOffset { get { return (byte)ConstantTable.Get(9); } }
    private static byte GroupAddressOffset { get { return (byte)ConstantTable.Get(7); } }

    internal DriverAddressing2(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { MemoryBank };
    }

    protected override void ReadDmxAddress(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank,
            DmxStartAddressOffset,
            2,
            OnDmxAddressMessage,
            node);
    }

    protected override void ReadGroupAddressing(NetworkNode node)
    {
        // The size read is queued before the address read because OnGroupAddressMessage pairs its
        // byte with the _groupSize that the size reply stored.
        ReadMemoryBank(MemoryBank,
            GroupSizeOffset,
            1,
            OnGroupSizeMessage,
            node);

        ReadMemoryBank(MemoryBank,
            GroupAddressOffset,
            1,
            OnGroupAddressMessage,
            node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] sBuffer = new byte[2];

        // The high byte is stored first, so 300 (0x012C) becomes 0x01, 0x2C. Bits above 16 are
        // dropped.
        sBuffer[0] = (byte)((dmxAddress >> 8) & 0xFF);
        sBuffer[1] = (byte)((dmxAddress & 0xFF));
        // The bank is unlocked only for the write and locked again right after it.
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, DmxStartAddressOffset, sBuffer, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank, node);
        // Each value is cast to one byte, so a group address of 260 is written as 4.
        WriteMemoryBank(MemoryBank, GroupAddressOffset, new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank(MemoryBank, GroupSizeOffset, new byte[1] { (byte)groupSize }, node);
        LockMemoryBank(MemoryBank, node);
    }

    #region Receive Methods
    protected void OnDmxAddressMessage(CommunicationMessage message)
    {
        // Rebuilds the high-first value, so bytes 0x01, 0x2C give 300.
        AddDmxAddressRow(message.Data[0] << 8 | message.Data[1]);
    }

    protected void OnGroupSizeMessage(CommunicationMessage message)
    {
        _groupSize = message.Data[0];
    }

    protected void OnGroupAddressMessage(CommunicationMessage message)
    {
        AddGroupingRow(_groupSize, message.Data[0]);
    }
    #endregion

    #region ReceiveProcessed methods
    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[] { groupSize, groupAddress });
    }

    protected void AddDmxAddressRow(int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[] { groupAddress });
    }
    #endregion
}
