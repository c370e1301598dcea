/*
 * Reads and writes the DMX address and grouping settings kept in memory bank me(11) of a network
 * node, and turns read replies into rows of the FeatureData DmxAddress and Grouping tables. Each
 * read passes ReadMemoryBank a callback that decodes the reply. Each write unlocks the bank,
 * writes its fields and then locks it again. The decoding and row-building methods are protected,
 * so PrimaryAddressingDevice reuses them with a different bank. A grouping row needs two replies:
 * ReadGroupSize keeps the size in _groupSize, and ReadGroupAddress pairs it with the address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

internal class SecondaryAddressingDevice : MemoryBankDevice
{
    internal SecondaryAddressingDevice(ICommunicationManager commManager) : base(commManager)
    { }
    /// <summary>
    /// Lists the one bank this class reads and writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConfigValues.me(11) };
    }
    protected override void ReadDmxAddressBank(NetworkNode node)
    {
        // Reads me(0) bytes at offset me(12) and hands the reply to ReadDmxAddressMessage.
        ReadMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(12), (byte)ConfigValues.me(0), new Action<CommunicationMessage>(ReadDmxAddressMessage), node);
    }
    protected override void ReadGroupingBanks(NetworkNode node)
    {
        // Size is requested first because the address callback adds its row using whatever
        // _groupSize holds when that callback runs.
        ReadMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(9), (byte)ConfigValues.me(1), new Action<CommunicationMessage>(ReadGroupSize), node);
        ReadMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(7), (byte)ConfigValues.me(1), new Action<CommunicationMessage>(ReadGroupAddress), node);
    }
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] array = new byte[ConfigValues.me(0)];
        // Splits the address into a high part (shifted by me(5), then masked with me(10), since >>
        // binds tighter than &) and a low part, each stored in its own byte.
        array[ConfigValues.me(2)] = (byte)(dmxAddress >> ConfigValues.me(5) & ConfigValues.me(10));
        array[ConfigValues.me(1)] = (byte)(dmxAddress & ConfigValues.me(10));
        // Unlock and lock bracket the write, so the bank is left locked afterwards.
        base.UnlockMemoryBank((ushort)ConfigValues.me(11), node);
        base.WriteMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(12), array, node);
        base.LockMemoryBank((ushort)ConfigValues.me(11), node);
    }
    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConfigValues.me(11), node);
        byte[] addressData = new byte[ConfigValues.me(1)];
        // Casting to byte keeps only the low 8 bits of each value.
        addressData[ConfigValues.me(2)] = (byte)groupAddress;
        base.WriteMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(7), addressData, node);
        byte[] sizeData = new byte[ConfigValues.me(1)];
        sizeData[ConfigValues.me(2)] = (byte)groupSize;
        base.WriteMemoryBank((ushort)ConfigValues.me(11), (byte)ConfigValues.me(9), sizeData, node);
        base.LockMemoryBank((ushort)ConfigValues.me(11), node);
    }
    protected void ReadDmxAddressMessage(CommunicationMessage message)
    {
        // Reverses WriteDmxAddress: the byte at me(2) is shifted left by me(5) and then OR-ed with
        // the byte at me(1).
        AddDmxAddressRow(message.Data[ConfigValues.me(2)] << ConfigValues.me(5) | message.Data[ConfigValues.me(1)]);
    }
    protected void ReadGroupSize(CommunicationMessage message)
    {
        // The size is stored rather than added as a row, because a grouping row also needs the
        // address from the next reply.
        _groupSize = message.Data[ConfigValues.me(2)];
    }
    protected void ReadGroupAddress(CommunicationMessage message)
    {
        // Pairs the address with the size kept by the most recent ReadGroupSize.
        AddGroupingRow(_groupSize, (int)message.Data[ConfigValues.me(2)]);
    }
    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        // DataRowCollection.Add fills columns by position, so size at index me(2) and address at
        // index me(1) must match the Grouping table's column order.
        DataRowCollection rows = base.FeatureData[FeatureSet.DriverAddressing.Grouping].Rows;
        object[] values = new object[ConfigValues.me(0)];
        values[ConfigValues.me(2)] = groupSize;
        values[ConfigValues.me(1)] = groupAddress;
        rows.Add(values);
    }
    protected void AddDmxAddressRow(int groupAddress)
    {
        // Each call adds one new DmxAddress row holding the value decoded by ReadDmxAddressMessage
        // at index me(2).
        DataRowCollection rows = base.FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows;
        object[] values = new object[ConfigValues.me(1)];
        values[ConfigValues.me(2)] = groupAddress;
        rows.Add(values);
    }
}
