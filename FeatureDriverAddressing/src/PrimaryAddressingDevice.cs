/*
 * Reads and writes the DMX address, personality and grouping settings kept in memory bank me(6) of
 * a network node. It reuses the reply handlers and row builders of SecondaryAddressingDevice, but
 * with its own bank number and field offsets. Each read passes ReadMemoryBank a callback that
 * turns the reply bytes into a FeatureData row. Each write unlocks the bank, writes its fields and
 * then locks the bank again. This class also overrides personality reading and writing, which
 * SecondaryAddressingDevice does not.
 */
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayerInterface;
using CommLayer;

internal class PrimaryAddressingDevice : SecondaryAddressingDevice
{
    internal PrimaryAddressingDevice(ICommunicationManager commManager) : base(commManager)
    { }
    /// <summary>
    /// Reports the one bank this device uses, in place of the base class's bank me(11).
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConfigValues.me(6) };
    }
    protected override void ReadDmxAddressBank(NetworkNode node)
    {
        // Reads me(0) bytes at offset me(4); ReadDmxAddressMessage rebuilds the address from the
        // two bytes at indexes me(2) and me(1).
        ReadMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(4), (byte)ConfigValues.me(0), new Action<CommunicationMessage>(ReadDmxAddressMessage), node);
    }
    protected override void ReadPersonalityBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(7), (byte)ConfigValues.me(1), new Action<CommunicationMessage>(ReadPersonalityMessage), node);
    }
    protected override void ReadGroupingBanks(NetworkNode node)
    {
        // The size read is issued before the address read because ReadGroupAddress builds its row
        // from the _groupSize that ReadGroupSize stores. The offsets differ from
        // SecondaryAddressingDevice, where size and address sit at me(9) and me(7).
        ReadMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(8), (byte)ConfigValues.me(1), new Action<CommunicationMessage>(ReadGroupSize), node);
        ReadMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(9), (byte)ConfigValues.me(1), new Action<CommunicationMessage>(ReadGroupAddress), node);
    }
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] array = new byte[ConfigValues.me(0)];
        // Since >> binds tighter than &, the address is shifted by me(5) first and then masked
        // with me(10), giving the high part; the next line keeps the low part.
        array[ConfigValues.me(2)] = (byte)(dmxAddress >> ConfigValues.me(5) & ConfigValues.me(10));
        array[ConfigValues.me(1)] = (byte)(dmxAddress & ConfigValues.me(10));
        // The bank is unlocked only for this write and is locked again right after it.
        base.UnlockMemoryBank((ushort)ConfigValues.me(6), node);
        base.WriteMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(4), array, node);
        base.LockMemoryBank((ushort)ConfigValues.me(6), node);
    }
    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConfigValues.me(6), node);
        // A one-field buffer with the personality at index me(2), the same index
        // ReadPersonalityMessage reads back.
        byte[] data = new byte[ConfigValues.me(1)];
        data[ConfigValues.me(2)] = personality;
        base.WriteMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(7), data, node);
        base.LockMemoryBank((ushort)ConfigValues.me(6), node);
    }
    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConfigValues.me(6), node);
        byte[] addressData = new byte[ConfigValues.me(1)];
        // Casting to byte keeps only the low 8 bits; address is written before size, the reverse
        // of the read order.
        addressData[ConfigValues.me(2)] = (byte)groupAddress;
        base.WriteMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(9), addressData, node);
        byte[] sizeData = new byte[ConfigValues.me(1)];
        sizeData[ConfigValues.me(2)] = (byte)groupSize;
        base.WriteMemoryBank((ushort)ConfigValues.me(6), (byte)ConfigValues.me(8), sizeData, node);
        base.LockMemoryBank((ushort)ConfigValues.me(6), node);
    }
    protected void ReadPersonalityMessage(CommunicationMessage message)
    {
        // Takes the personality from the reply byte at index me(2).
        AddPersonalityRow(message.Data[ConfigValues.me(2)]);
    }
    protected void AddPersonalityRow(byte personality)
    {
        // Every reply adds a new row, so repeated reads add rows instead of replacing one.
        DataRowCollection rows = base.FeatureData[FeatureSet.DriverAddressing.Personality].Rows;
        object[] values = new object[ConfigValues.me(1)];
        values[ConfigValues.me(2)] = personality;
        rows.Add(values);
    }
}
