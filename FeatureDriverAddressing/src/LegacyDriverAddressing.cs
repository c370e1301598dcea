/*
 * Does the same DMX address and grouping reads and writes as DriverAddressing2 against another
 * memory bank and other ConstantTable offsets. It also handles a one-byte personality value. Each
 * read queues a bank read whose callback, inherited or local, adds a row to the feature data. Each
 * write sits between an unlock and a lock of the bank.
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

internal class LegacyDriverAddressing : DriverAddressing2
{
    /// <summary>
    /// These hide the private constants of DriverAddressing2, which that class's own methods still
    /// use. For that reason every read and write that touches the bank is overridden here to pick
    /// up this class's values.
    /// </summary>
    private static ushort MemoryBank { get { return (ushort)ConstantTable.Get(6); } }
    private static byte DmxStartAddressOffset { get { return (byte)ConstantTable.Get(4); } }
    private static byte PersonalityOffset { get { return (byte)ConstantTable.Get(7); } }
    private static byte GroupSizeOffset { get { return (byte)ConstantTable.Get(8); } }
    private static byte GroupAddressOffset { get { return (byte)ConstantTable.Get(9); } }

    internal LegacyDriverAddressing(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { MemoryBank };
    }

    protected override void ReadDmxAddress(NetworkNode node)
    {
        // The reply is decoded by the inherited OnDmxAddressMessage as a two-byte value with the
        // high byte first.
        ReadMemoryBank(MemoryBank,
            DmxStartAddressOffset,
            2,
            OnDmxAddressMessage,
            node);
    }

    protected override void ReadPersonality(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank,
            PersonalityOffset,
            1,
            OnPersonalityMessage,
            node);
    }

    protected override void ReadGroupAddressing(NetworkNode node)
    {
        // The size is read first so that the inherited address handler can pair the address byte
        // with the size it already stored.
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

        sBuffer[0] = (byte)((dmxAddress >> 8) & 0xFF);
        sBuffer[1] = (byte)((dmxAddress & 0xFF));
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, DmxStartAddressOffset, sBuffer, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank, node);
        // Personality is written as a single byte between the unlock and the lock, like the other
        // values.
        WriteMemoryBank(MemoryBank, PersonalityOffset, new byte[1] { personality }, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank, node);
        // The address is written before the size, the reverse of the read order. Both are cast to
        // one byte.
        WriteMemoryBank(MemoryBank, GroupAddressOffset, new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank(MemoryBank, GroupSizeOffset, new byte[1] { (byte)groupSize }, node);
        LockMemoryBank(MemoryBank, node);
    }

    #region Receive Methods
    protected void OnPersonalityMessage(CommunicationMessage message)
    {
        AddPersonalityRow(message.Data[0]);
    }
    #endregion

    #region ReceiveProcessed methods
    protected void AddPersonalityRow(byte personality)
    {
        // Each personality reply adds a new row holding the raw byte.
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[] { personality });
    }
    #endregion
}
