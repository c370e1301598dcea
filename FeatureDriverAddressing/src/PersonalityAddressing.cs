/*
 * Extends the group addressing with a personality value and moves every field to a different
 * memory bank with its own offsets, so each read and write of the parent is pointed here instead.
 * The parent's decode callbacks and row builders are reused unchanged, while the personality reply
 * gets its own single-column row. Writes keep the unlock, write and lock pattern.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class PersonalityAddressing : GroupAddressing
{
    internal PersonalityAddressing(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Replaces the parent's list rather than adding to it, so only this bank is reported as used.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)bo.me(6) };

    protected override void ReadStatusBank(NetworkNode node) => ReadMemoryBank((ushort)bo.me(6), (byte)bo.me(4), (byte)bo.me(0), OnDmxAddressReceived, node);
    protected override void ReadPersonalityBank(NetworkNode node) => ReadMemoryBank((ushort)bo.me(6), (byte)bo.me(7), (byte)bo.me(1), OnPersonalityReceived, node);
    protected override void ReadGroupBanks(NetworkNode node)
    {
        // As in the parent, the size read comes before the address read, so _groupSize is set
        // before the address callback builds the Grouping row.
        ReadMemoryBank((ushort)bo.me(6), (byte)bo.me(8), (byte)bo.me(1), OnGroupSizeReceived, node);
        ReadMemoryBank((ushort)bo.me(6), (byte)bo.me(9), (byte)bo.me(1), OnGroupAddressReceived, node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[bo.me(0)];
        // Uses the same split as the parent, so the inherited OnDmxAddressReceived still decodes
        // the reply correctly.
        data[bo.me(2)] = (byte)((dmxAddress >> bo.me(5)) & bo.me(10));
        data[bo.me(1)] = (byte)(dmxAddress & bo.me(10));
        UnlockMemoryBank((ushort)bo.me(6), node);
        WriteMemoryBank((ushort)bo.me(6), (byte)bo.me(4), data, node);
        LockMemoryBank((ushort)bo.me(6), node);
    }
    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        UnlockMemoryBank((ushort)bo.me(6), node);
        byte[] data = new byte[bo.me(1)];
        data[bo.me(2)] = personality;
        WriteMemoryBank((ushort)bo.me(6), (byte)bo.me(7), data, node);
        LockMemoryBank((ushort)bo.me(6), node);
    }
    protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
    {
        // The address is written before the size, the reverse of the order in which they are read.
        UnlockMemoryBank((ushort)bo.me(6), node);
        byte[] addressData = new byte[bo.me(1)];
        addressData[bo.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)bo.me(6), (byte)bo.me(9), addressData, node);
        byte[] sizeData = new byte[bo.me(1)];
        sizeData[bo.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)bo.me(6), (byte)bo.me(8), sizeData, node);
        LockMemoryBank((ushort)bo.me(6), node);
    }

    protected void OnPersonalityReceived(CommunicationMessage message) => AddPersonalityRow(message.Data[bo.me(2)]);

    protected void AddPersonalityRow(byte personality)
    {
        object[] row = new object[bo.me(1)];
        row[bo.me(2)] = personality;
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(row);
    }
}
