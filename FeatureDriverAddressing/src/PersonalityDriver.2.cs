/*
 * Moves the grouping driver onto a different memory bank that also holds a personality value.
 * Every bank read and write of GroupingDriver is overridden to target this bank at its own
 * offsets. The inherited message handlers, and with them the _groupSize pairing, are reused
 * unchanged. A personality read and write are added and follow the same callback and
 * unlock-write-lock pattern.
 */
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

class PersonalityDriver : GroupingDriver
{
    internal PersonalityDriver(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is listed, since no override here touches the bank GroupingDriver uses.
        return new List<ushort>() { (ushort)ConfigConstants.me(6) };
    }

    protected override void ReadPersonalityBank(NetworkNode node)
    {
        // This read reuses OnDmxAddressMessage, so the address at this offset must keep the high
        // byte at me(2) and the low byte at me(1).
        ReadMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(4), (byte)ConfigConstants.me(0), OnDmxAddressMessage, node);
    }

    protected override void ReadPersonalityStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(7), (byte)ConfigConstants.me(1), OnPersonalityMessage, node);
    }

    protected override void ReadAddressingBanks(NetworkNode node)
    {
        // The offsets differ from the base bank, so these reads and WriteGroupConfig must change
        // together. The size read still goes first for the _groupSize pairing.
        ReadMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(8), (byte)ConfigConstants.me(1), OnGroupSizeMessage, node);
        ReadMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(9), (byte)ConfigConstants.me(1), OnGroupAddressMessage, node);
    }

    protected void OnPersonalityMessage(CommunicationMessage message)
    {
        AddPersonalityRow(message.Data[ConfigConstants.me(2)]);
    }

    protected void AddPersonalityRow(byte personality)
    {
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[] { personality });
    }

    protected override void WriteDmxAddressBank(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[ConfigConstants.me(0)];

        UnlockMemoryBank((ushort)ConfigConstants.me(6), node);
        data[ConfigConstants.me(1)] = (byte)(dmxAddress & 0xFF);
        data[ConfigConstants.me(2)] = (byte)(dmxAddress >> 8 & 0xFF);
        WriteMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(4), data, node);
        LockMemoryBank((ushort)ConfigConstants.me(6), node);
    }

    protected override void WritePersonalityValueToDevice(byte personality, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConfigConstants.me(6), node);

        // The personality byte is written unconverted at offset me(7), the same offset that
        // ReadPersonalityStatus reads back.
        WriteMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(7), new byte[1] { personality }, node);

        LockMemoryBank((ushort)ConfigConstants.me(6), node);
    }

    protected override void WriteGroupConfig(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConfigConstants.me(6), node);

        WriteMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(9), new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConfigConstants.me(6), (byte)ConfigConstants.me(8), new byte[1] { (byte)groupSize }, node);
        LockMemoryBank((ushort)ConfigConstants.me(6), node);
    }
}
