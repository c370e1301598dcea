/*
 * Reads and writes DMX-address and grouping settings kept in one device memory bank, and adds the
 * values read back as rows to FeatureData tables. Each field is read with its own callback. The
 * group-size callback stores its value in _groupSize, and the group-address callback pairs that
 * value with the address in one row. Every write unlocks the bank, writes, then locks it again.
 */
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

class GroupingDriver : MemoryBankDriverBase
{
    internal GroupingDriver(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConfigConstants.me(11) };
    }

    protected override void ReadPersonalityBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(12), (byte)ConfigConstants.me(0), OnDmxAddressMessage, node);
    }

    protected override void ReadAddressingBanks(NetworkNode node)
    {
        // The size read is queued before the address read because OnGroupAddressMessage pairs each
        // address with whatever _groupSize holds when it runs. If replies arrive in request order,
        // the row gets this node's size rather than an earlier one.
        ReadMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(9), (byte)ConfigConstants.me(1), OnGroupSizeMessage, node);
        ReadMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(7), (byte)ConfigConstants.me(1), OnGroupAddressMessage, node);
    }
    protected void OnGroupSizeMessage(CommunicationMessage message)
    {
        _groupSize = message.Data[ConfigConstants.me(2)];
    }

    protected void OnGroupAddressMessage(CommunicationMessage message)
    {
        AddGroupRow(_groupSize, (int)message.Data[ConfigConstants.me(2)]);
    }

    protected void OnDmxAddressMessage(CommunicationMessage message)
    {
        // Rebuilds a 16-bit address with the byte at me(2) as the high byte and the byte at me(1)
        // as the low byte: bytes 0x01 and 0x2C give 1 << 8 | 44 = 300, the inverse of
        // WriteDmxAddressBank.
        AddDmxAddressRow((int)message.Data[ConfigConstants.me(2)] << 8 | message.Data[ConfigConstants.me(1)]);
    }

    protected void AddGroupRow(int groupSize, int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[] { groupSize, groupAddress });
    }

    protected void AddDmxAddressRow(int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[] { groupAddress });
    }

    protected override void WriteGroupConfig(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConfigConstants.me(11), node);

        // Both values are cast to byte, so in the default unchecked context only the low 8 bits
        // are written: a group address of 300 is stored as 44.
        WriteMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(7), new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(9), new byte[1] { (byte)groupSize }, node);

        LockMemoryBank((ushort)ConfigConstants.me(11), node);
    }

    protected override void WriteDmxAddressBank(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[ConfigConstants.me(0)];

        UnlockMemoryBank((ushort)ConfigConstants.me(11), node);
        // Splits the address into its low and high bytes, so 300 becomes 0x2C at me(1) and 0x01 at
        // me(2).
        data[ConfigConstants.me(1)] = (byte)(dmxAddress & 0xFF);
        data[ConfigConstants.me(2)] = (byte)(dmxAddress >> 8 & 0xFF);
        WriteMemoryBank((ushort)ConfigConstants.me(11), (byte)ConfigConstants.me(12), data, node);
        LockMemoryBank((ushort)ConfigConstants.me(11), node);
    }
}
