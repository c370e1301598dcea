using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

/// <summary>
/// Reads and writes DMX address, grouping and personality in the driver memory bank.
/// </summary>
internal class PersonalityDriver : GroupingDriver
{
    internal PersonalityDriver(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Memory banks used by this driver.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // This driver uses a different bank and different offsets from its base class. Every
        // method that touches the bank is overridden so the two layouts never mix.
        return new List<ushort>() { (ushort)ConstantTable.cl(6) };
    }

    /// <summary>
    /// Reads the DMX Address from device.
    /// </summary>
    protected override void ReadGroupAddress(NetworkNode node)
    {
        // This is the two-byte DMX address at offset cl(4) in this bank.
        ReadMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(4), 0x02, ReceiveGroupAddress, node);
    }

    /// <summary>
    /// Reads the personality from device.
    /// </summary>
    protected override void ReadPersonalityBank(NetworkNode node)
    {
        // The personality is a single byte at offset cl(7), the same offset the base class uses
        // for the group address in its own bank.
        ReadMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(7), 0x01, ReceivePersonality, node);
    }

    /// <summary>
    /// Reads grouping information from device.
    /// </summary>
    protected override void ReadGroupingAddresses(NetworkNode node)
    {
        // The size is read first because the address reply reads the stored _groupSize.
        ReadMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(8), 0x01, ReceiveGroupSize, node);
        ReadMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(9), 0x01, ReceiveDmxAddress, node);
    }

    /// <summary>
    /// Writes the DMX Address to device.
    /// </summary>
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        byte[] data = new byte[2];
        // The address is split high byte first, to match how ReceiveGroupAddress rebuilds it.
        data[0] = (byte)((dmxAddress >> 8) & ConstantTable.cl(10));
        data[1] = (byte)(dmxAddress & ConstantTable.cl(10));
        UnlockMemoryBank((ushort)ConstantTable.cl(6), node);
        WriteMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(4), data, node);
        LockMemoryBank((ushort)ConstantTable.cl(6), node);
    }

    /// <summary>
    /// Sets the default personality in device.
    /// </summary>
    protected override void _SetDefaultPersonality(byte personality, NetworkNode node)
    {
        // The bank is unlocked only for this single write and locked again straight after it.
        UnlockMemoryBank((ushort)ConstantTable.cl(6), node);
        WriteMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(7), new byte[] { personality }, node);
        LockMemoryBank((ushort)ConstantTable.cl(6), node);
    }

    /// <summary>
    /// Sets grouping information in device.
    /// </summary>
    protected override void WriteGroupSettings(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.cl(6), node);
        // Offset cl(9) holds the group address here and cl(8) holds the size. This matches the
        // offsets used by ReadGroupingAddresses.
        WriteMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(9), new byte[] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConstantTable.cl(6), (byte)ConstantTable.cl(8), new byte[] { (byte)groupSize }, node);
        LockMemoryBank((ushort)ConstantTable.cl(6), node);
    }

    /// <summary>
    /// Return personality.
    /// </summary>
    /// <param name="message"></param>
    protected void ReceivePersonality(CommunicationMessage message)
    {
        // Only the first byte of the reply is used, since the read requested one byte.
        AddPersonality(message.Data[0]);
    }

    /// <summary>
    /// Stores the personality.
    /// </summary>
    /// <param name="personality"></param>
    protected void AddPersonality(byte personality)
    {
        FeatureData[Utility.FeatureSet.DriverAddressing.Personality].Rows.Add(new object[] { personality });
    }
}
