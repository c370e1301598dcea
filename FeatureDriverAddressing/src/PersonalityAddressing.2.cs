/*
 * Moves the driver's DMX address, grouping and personality fields into a different memory bank at
 * different offsets, while reusing the decode callbacks and row builders inherited from
 * GroupingAddressing. Reads pass those callbacks, or the new OnPersonalityRead, to ReadMemoryBank,
 * and the replies become rows in the FeatureData tables. Writes keep the base pattern of unlock,
 * write and lock on the one bank. Grouping reads still depend on the size reply filling the shared
 * _groupSize before the address reply arrives.
 */
using System.Collections.Generic;
using CommLayerInterface;

internal class PersonalityAddressing : GroupingAddressing
{
    internal PersonalityAddressing(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        // Replaces the base list entirely, so only this bank is reported and not the one
        // GroupingAddressing uses.
        return new List<ushort>() { (ushort)Constants.me(6) };
    }

    protected override void ReadDmxAddress(NetworkLayout.NetworkNode node)
    {
        // Only the bank and offset change; the inherited OnDmxAddressRead decodes the reply
        // exactly as for the base class.
        ReadMemoryBank((ushort)Constants.me(6), (byte)Constants.me(4), (byte)Constants.me(0), OnDmxAddressRead, node);
    }

    protected override void ReadPersonality(NetworkLayout.NetworkNode node)
    {
        // Reads a single value at the personality offset and passes it to OnPersonalityRead.
        ReadMemoryBank((ushort)Constants.me(6), (byte)Constants.me(7), (byte)Constants.me(1), OnPersonalityRead, node);
    }

    protected override void ReadGrouping(NetworkLayout.NetworkNode node)
    {
        // Keeps the base order of size first, then address, because OnGroupAddressRead reads the
        // _groupSize that OnGroupSizeRead sets.
        ReadMemoryBank((ushort)Constants.me(6), (byte)Constants.me(8), (byte)Constants.me(1), OnGroupSizeRead, node);
        ReadMemoryBank((ushort)Constants.me(6), (byte)Constants.me(9), (byte)Constants.me(1), OnGroupAddressRead, node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[Constants.me(0)];
        // Uses the same split as the base class, so the inherited OnDmxAddressRead can rebuild the
        // value.
        data[Constants.me(2)] = (byte)(dmxAddress >> Constants.me(5) & Constants.me(10));
        data[Constants.me(1)] = (byte)(dmxAddress & Constants.me(10));
        UnlockMemoryBank((ushort)Constants.me(6), node);
        WriteMemoryBank((ushort)Constants.me(6),
                        (byte)Constants.me(4), data, node);
        LockMemoryBank((ushort)Constants.me(6), node);
    }

    protected override void WritePersonality(byte personality, NetworkLayout.NetworkNode node)
    {
        // Unlocks before writing and relocks after, the same bracket every write in this class
        // uses.
        UnlockMemoryBank((ushort)Constants.me(6),
                         node);
        byte[] data = new byte[Constants.me(1)];
        data[Constants.me(2)] = personality;
        WriteMemoryBank((ushort)Constants.me(6),
                        (byte)Constants.me(7),
                        data,
                        node);
        LockMemoryBank((ushort)Constants.me(6),
                       node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.me(6),
                         node);
        byte[] addressData = new byte[Constants.me(1)];
        // The cast truncates to the low eight bits, as in the base class; the address is written
        // before the size, as in the base class.
        addressData[Constants.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)Constants.me(6),
                        (byte)Constants.me(9),
                        addressData,
                        node);
        byte[] sizeData = new byte[Constants.me(1)];
        sizeData[Constants.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)Constants.me(6),
                        (byte)Constants.me(8),
                        sizeData,
                        node);
        LockMemoryBank((ushort)Constants.me(6),
                       node);
    }

    protected void OnPersonalityRead(CommunicationMessage message)
    {
        // Takes the first reply byte as the personality value.
        AddPersonalityRow(message.Data[Constants.me(2)]);
    }

    protected void AddPersonalityRow(byte personality)
    {
        // The row has one column, holding the personality byte.
        object[] row = new object[Constants.me(1)];
        row[Constants.me(2)] = personality;
        FeatureData[Utility.FeatureSet.DriverAddressing.Personality].Rows.Add(row);
    }
}
