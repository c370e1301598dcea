/*
 * Reads and writes a driver's DMX address and its group size and address through one memory bank
 * of a network node, then turns the replies into rows of the feature's data tables. Reads are
 * asynchronous: each ReadMemoryBank call names a callback that decodes the reply and adds a row.
 * Each write unlocks the bank, writes its fields and locks it again. The group size reply waits in
 * _groupSize until the group address reply arrives, so both values end up in one Grouping row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class GroupAddressing : DriverAddressing
{
    internal GroupAddressing(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)bo.me(11) };

    protected override void ReadStatusBank(NetworkNode node) => ReadMemoryBank((ushort)bo.me(11), (byte)bo.me(12), (byte)bo.me(0), OnDmxAddressReceived, node);
    protected override void ReadGroupBanks(NetworkNode node)
    {
        // The size read goes out before the address read because OnGroupAddressReceived pairs the
        // address with whatever _groupSize holds when it runs.
        ReadMemoryBank((ushort)bo.me(11), (byte)bo.me(9), (byte)bo.me(1), OnGroupSizeReceived, node);
        ReadMemoryBank((ushort)bo.me(11), (byte)bo.me(7), (byte)bo.me(1), OnGroupAddressReceived, node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[bo.me(0)];
        // The address is split: element bo.me(2) gets the shifted and masked upper part, and
        // element bo.me(1) gets the masked lower part. OnDmxAddressReceived puts the value back
        // together from the same layout.
        data[bo.me(2)] = (byte)((dmxAddress >> bo.me(5)) & bo.me(10));
        data[bo.me(1)] = (byte)(dmxAddress & bo.me(10));
        UnlockMemoryBank((ushort)bo.me(11), node);
        WriteMemoryBank((ushort)bo.me(11), (byte)bo.me(12), data, node);
        LockMemoryBank((ushort)bo.me(11), node);
    }
    protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)bo.me(11), node);
        byte[] addressData = new byte[bo.me(1)];
        // The cast keeps only the low 8 bits of groupAddress, and groupSize is cut the same way
        // below.
        addressData[bo.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)bo.me(11), (byte)bo.me(7), addressData, node);
        byte[] sizeData = new byte[bo.me(1)];
        sizeData[bo.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)bo.me(11), (byte)bo.me(9), sizeData, node);
        LockMemoryBank((ushort)bo.me(11), node);
    }

    protected void OnDmxAddressReceived(CommunicationMessage message) => AddDmxAddressRow((message.Data[bo.me(2)] << bo.me(5)) | message.Data[bo.me(1)]);
    protected void OnGroupSizeReceived(CommunicationMessage message) => _groupSize = message.Data[bo.me(2)];
    protected void OnGroupAddressReceived(CommunicationMessage message) => AddGroupingRow(_groupSize, message.Data[bo.me(2)]);

    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        object[] row = new object[bo.me(0)];
        row[bo.me(2)] = groupSize;
        row[bo.me(1)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(row);
    }

    protected void AddDmxAddressRow(int groupAddress)
    {
        object[] row = new object[bo.me(1)];
        row[bo.me(2)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(row);
    }
}
