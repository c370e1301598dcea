using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

/// <summary>
/// Reads and writes the DMX address and the grouping of a driver.
/// </summary>
internal class GroupingDriver : DriverBase
{
    /// <summary>
    /// Group size read by ReceiveGroupSize and held until ReceiveDmxAddress pairs it with the group
    /// address. The grouping row is correct only if the size reply is handled before the address
    /// reply.
    /// </summary>
    byte _groupSize = 0;

    internal GroupingDriver(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Memory banks used by this driver.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.cl(11) };
    }

    /// <summary>
    /// Reads the DMX Address from device.
    /// </summary>
    protected override void ReadGroupAddress(NetworkNode node)
    {
        // Two bytes are read, high byte first, and ReceiveGroupAddress joins them back into one
        // value.
        ReadMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(12), 0x02, ReceiveGroupAddress, node);
    }

    /// <summary>
    /// Reads grouping information from device.
    /// </summary>
    protected override void ReadGroupingAddresses(NetworkNode node)
    {
        // The size read is issued before the address read so that _groupSize is set when the
        // address reply stores the grouping row.
        ReadMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(9), 0x01, ReceiveGroupSize, node);
        ReadMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(7), 0x01, ReceiveDmxAddress, node);
    }

    /// <summary>
    /// Writes the DMX Address to device.
    /// </summary>
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[2];
        // The address is split high byte first, the order ReceiveGroupAddress expects when it
        // reads it back.
        data[0] = (byte)((dmxAddress >> 8) & ConstantTable.cl(10));
        data[1] = (byte)(dmxAddress & ConstantTable.cl(10));
        // Every write is wrapped in an unlock before it and a lock after it on the same bank.
        UnlockMemoryBank((ushort)ConstantTable.cl(11), node);
        WriteMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(12), data, node);
        LockMemoryBank((ushort)ConstantTable.cl(11), node);
    }

    /// <summary>
    /// Sets grouping information in device.
    /// </summary>
    protected override void WriteGroupSettings(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.cl(11), node);
        // Both values are cast to a byte, so anything above 255 keeps only its low eight bits.
        WriteMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(7), new byte[] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConstantTable.cl(11), (byte)ConstantTable.cl(9), new byte[] { (byte)groupSize }, node);
        LockMemoryBank((ushort)ConstantTable.cl(11), node);
    }

    /// <summary>
    /// Return driver address.
    /// </summary>
    /// <param name="message"></param>
    protected void ReceiveGroupAddress(CommunicationMessage message)
    {
        // Data[0] is the high byte, so bytes 0x01 and 0x02 give 258.
        AddDmxAddress(message.Data[0] << 0x8 | message.Data[1]);
    }

    /// <summary>
    /// Return group size.
    /// </summary>
    /// <param name="message"></param>
    protected void ReceiveGroupSize(CommunicationMessage message)
    {
        _groupSize = message.Data[0];
    }

    /// <summary>
    /// Return group address.
    /// </summary>
    /// <param name="message"></param>
    protected void ReceiveDmxAddress(CommunicationMessage message)
    {
        // This stores whatever _groupSize holds at this moment, which is 0 if no size reply has
        // arrived yet.
        AddGrouping(_groupSize, (int)message.Data[0]);
    }

    /// <summary>
    /// Stores group size and group address.
    /// </summary>
    /// <param name="groupSize"></param>
    /// <param name="groupAddress"></param>
    protected void AddGrouping(int groupSize, int groupAddress)
    {
        // Row values follow the table's column order: group size first, then group address.
        FeatureData[Utility.FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[] { groupSize, groupAddress });
    }

    /// <summary>
    /// Stores the DMX address.
    /// </summary>
    /// <param name="groupAddress"></param>
    protected void AddDmxAddress(int groupAddress)
    {
        FeatureData[Utility.FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[] { groupAddress });
    }
}
