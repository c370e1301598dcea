/*
 * Reads and writes a driver's DMX address and grouping settings in one memory bank of a network
 * node, through the read, write, lock and unlock calls of the base driver. Each read names a bank,
 * offset and length and passes a callback, which decodes the reply into a row of the matching
 * FeatureData table. Each write unlocks the bank, writes its bytes and locks the bank again. The
 * group size and group address read replies share the _groupSize field, so the size read is queued
 * before the address read.
 */
using System.Collections.Generic;
using CommLayerInterface;

internal class GroupingAddressing : DriverBase
{
    internal GroupingAddressing(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists the one bank every other method here targets; a subclass that moves the fields to
    /// another bank overrides this together with them.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Constants.me(11) };
    }

    protected override void ReadDmxAddress(NetworkLayout.NetworkNode node)
    {
        // The read length is the same constant used to size the array in WriteDmxAddress, so
        // OnDmxAddressRead receives both halves of the address.
        ReadMemoryBank((ushort)Constants.me(11), (byte)Constants.me(12), (byte)Constants.me(0), OnDmxAddressRead, node);
    }

    protected override void ReadGrouping(NetworkLayout.NetworkNode node)
    {
        // The size read is queued first so OnGroupSizeRead can store _groupSize before
        // OnGroupAddressRead builds the row from it.
        ReadMemoryBank((ushort)Constants.me(11), (byte)Constants.me(9), (byte)Constants.me(1), OnGroupSizeRead, node);
        ReadMemoryBank((ushort)Constants.me(11), (byte)Constants.me(7), (byte)Constants.me(1), OnGroupAddressRead, node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[Constants.me(0)];
        // The address is split into a shifted, masked high part and a masked low part;
        // OnDmxAddressRead reverses this with the same shift and an OR.
        data[Constants.me(2)] = (byte)(dmxAddress >> Constants.me(5) & Constants.me(10));
        data[Constants.me(1)] = (byte)(dmxAddress & Constants.me(10));
        UnlockMemoryBank((ushort)Constants.me(11), node);
        WriteMemoryBank((ushort)Constants.me(11), (byte)Constants.me(12), data, node);
        LockMemoryBank((ushort)Constants.me(11), node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.me(11), node);
        byte[] addressData = new byte[Constants.me(1)];
        // The byte cast keeps only the low eight bits, so a groupAddress of 300 is stored as 44;
        // the same holds for groupSize below.
        addressData[Constants.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)Constants.me(11), (byte)Constants.me(7), addressData, node);
        byte[] sizeData = new byte[Constants.me(1)];
        sizeData[Constants.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)Constants.me(11), (byte)Constants.me(9), sizeData, node);
        LockMemoryBank((ushort)Constants.me(11), node);
    }

    protected void OnDmxAddressRead(CommunicationMessage message)
    {
        // Rebuilds the DMX address from the two reply bytes, placing the first byte above the
        // second.
        AddDmxAddressRow(message.Data[Constants.me(2)] << Constants.me(5) | message.Data[Constants.me(1)]);
    }

    protected void OnGroupSizeRead(CommunicationMessage message)
    {
        _groupSize = message.Data[Constants.me(2)];
    }

    protected void OnGroupAddressRead(CommunicationMessage message)
    {
        // Pairs this address with the size stored by the latest OnGroupSizeRead call.
        AddGroupingRow(_groupSize, message.Data[Constants.me(2)]);
    }

    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        // The row holds group size, then group address, in that column order.
        object[] row = new object[Constants.me(0)];
        row[Constants.me(2)] = groupSize;
        row[Constants.me(1)] = groupAddress;
        FeatureData[Utility.FeatureSet.DriverAddressing.Grouping].Rows.Add(row);
    }

    /// <summary>
    /// Receives the rebuilt DMX address from OnDmxAddressRead, despite the parameter name.
    /// </summary>
    protected void AddDmxAddressRow(int groupAddress)
    {
        object[] row = new object[Constants.me(1)];
        row[Constants.me(2)] = groupAddress;
        FeatureData[Utility.FeatureSet.DriverAddressing.DmxAddress].Rows.Add(row);
    }
}
