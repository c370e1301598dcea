/*
 * Reads and writes a network node's DMX address, group settings and, in one variant, a personality
 * value, each at fixed offsets in a memory bank. AddressDriver's read methods request bank
 * regions, and its receive handlers turn each reply into a row in the matching FeatureData table.
 * PersonalityDriver targets a different bank and offsets, and reuses AddressDriver's DMX and group
 * handlers. Every write unlocks the bank, writes, then locks it again. Group rows depend on the
 * shared _groupSize field, which the size reply fills before the address reply reads it.
 */
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

/// <summary>
/// Reuses the inherited DMX and group receive handlers, so its replies must keep the byte layout
/// that AddressDriver expects.
/// </summary>
internal class PersonalityDriver : AddressDriver
{

    internal PersonalityDriver(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)MemoryMap.me(6) };

    /// <summary>
    /// The reply goes to AddressDriver's OnDmxAddressReceived, which rebuilds the value from the
    /// two slots that WriteDmxAddress fills.
    /// </summary>
    protected override void ReadDmxAddress(NetworkNode node) => ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(4), (byte)MemoryMap.me(0),
                                     message => OnDmxAddressReceived(message), node);

    protected override void ReadPersonality(NetworkNode node) => ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(7), (byte)MemoryMap.me(1),
                                    message => OnPersonalityReceived(message), node);
    protected override void ReadGroupSettings(NetworkNode node)
    {
        // The size request is issued before the address request because OnGroupAddressReceived
        // builds its row from the stored _groupSize.
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(8), (byte)MemoryMap.me(1),
            message => OnGroupSizeReceived(message), node);
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(9), (byte)MemoryMap.me(1),
            message => OnGroupAddressReceived(message), node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        // The address is split into a shifted, masked part and a masked low part, the reverse of
        // the combine in OnDmxAddressReceived.
        var data = new byte[MemoryMap.me(0)];
        data[MemoryMap.me(2)] = (byte)((dmxAddress >> MemoryMap.me(5)) & MemoryMap.me(10));
        data[MemoryMap.me(1)] = (byte)(dmxAddress & MemoryMap.me(10));
        // The bank is unlocked before the write and locked again after it, so it is never left
        // open.
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(4), data, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }
    /// <summary>
    /// Unlocks this driver's bank, writes the personality as a single byte at its offset, then
    /// locks the bank.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(byte personality, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        var data = new byte[MemoryMap.me(1)];
        data[MemoryMap.me(2)] = personality;
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(7), data, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }
    protected override void WriteGroup(int groupSize, int groupAddress, NetworkNode node)
    {
        // One unlock covers both writes, so the address and size go out together before the single
        // lock.
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        var addressData = new byte[MemoryMap.me(1)];
        // Casting to byte keeps only the low eight bits of the int.
        addressData[MemoryMap.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(9), addressData, node);
        var sizeData = new byte[MemoryMap.me(1)];
        sizeData[MemoryMap.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(8), sizeData, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }
    /// <summary>
    /// Takes the first byte of the reply as the personality value.
    /// </summary>
    protected void OnPersonalityReceived(CommunicationMessage message) => AddPersonalityRow(message.Data[MemoryMap.me(2)]);

    protected void AddPersonalityRow(byte personality)
    {
        var values = new object[MemoryMap.me(1)];
        values[MemoryMap.me(2)] = personality;
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(values);
    }
}
/// <summary>
/// Base layout: DMX address, group size and group address live in a single memory bank at offsets
/// different from PersonalityDriver's.
/// </summary>
internal class AddressDriver : DriverBase
{

    internal AddressDriver(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)MemoryMap.me(11) };

    protected override void ReadDmxAddress(NetworkNode node) => ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(12), (byte)MemoryMap.me(0),
                                     message => OnDmxAddressReceived(message), node);
    protected override void ReadGroupSettings(NetworkNode node)
    {
        // The size reply must be handled first, since the address handler reads _groupSize.
        ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(9), (byte)MemoryMap.me(1),
            message => OnGroupSizeReceived(message), node);
        ReadMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(7), (byte)MemoryMap.me(1),
            message => OnGroupAddressReceived(message), node);
    }

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        var data = new byte[MemoryMap.me(0)];
        data[MemoryMap.me(2)] = (byte)(dmxAddress >> MemoryMap.me(5) & MemoryMap.me(10));
        data[MemoryMap.me(1)] = (byte)(dmxAddress & MemoryMap.me(10));
        UnlockMemoryBank((ushort)MemoryMap.me(11), node);
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(12), data, node);
        LockMemoryBank((ushort)MemoryMap.me(11), node);
    }
    protected override void WriteGroup(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryMap.me(11), node);
        var addressData = new byte[MemoryMap.me(1)];
        addressData[MemoryMap.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(7), addressData, node);
        var sizeData = new byte[MemoryMap.me(1)];
        sizeData[MemoryMap.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)MemoryMap.me(11), (byte)MemoryMap.me(9), sizeData, node);
        LockMemoryBank((ushort)MemoryMap.me(11), node);
    }
    /// <summary>
    /// Rebuilds the address by shifting one reply byte left and OR-ing in the other.
    /// </summary>
    protected void OnDmxAddressReceived(CommunicationMessage message) => AddDmxAddressRow(message.Data[MemoryMap.me(2)] << MemoryMap.me(5) | message.Data[MemoryMap.me(1)]);

    /// <summary>
    /// Keeps the size only until the group address reply arrives, and adds no row by itself.
    /// </summary>
    protected void OnGroupSizeReceived(CommunicationMessage message) => _groupSize = message.Data[MemoryMap.me(2)];

    protected void OnGroupAddressReceived(CommunicationMessage message) => AddGroupRow(_groupSize, message.Data[MemoryMap.me(2)]);

    protected void AddGroupRow(int groupSize, int groupAddress)
    {
        // Row layout is size first, then address.
        var values = new object[MemoryMap.me(0)];
        values[MemoryMap.me(2)] = groupSize;
        values[MemoryMap.me(1)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(values);
    }
    /// <summary>
    /// Receives the combined DMX address from OnDmxAddressReceived and stores it as a one-column
    /// row.
    /// </summary>
    protected void AddDmxAddressRow(int groupAddress)
    {
        var values = new object[MemoryMap.me(1)];
        values[MemoryMap.me(2)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(values);
    }
}
