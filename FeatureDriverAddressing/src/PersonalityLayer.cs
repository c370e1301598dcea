/*
 * Reuses the DMX-address and grouping logic of GroupAddressingLayer against bank me(6) with its
 * own offsets, and adds reading and writing of a personality byte. The inherited callbacks
 * OnDmxAddressMessage, StoreGroupSize and OnGroupAddressMessage decode replies unchanged, so only
 * the bank and offset arguments differ from the base class. Personality replies become rows in the
 * Personality feature table. Each write is wrapped in an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class PersonalityLayer : GroupAddressingLayer
{
    internal PersonalityLayer(ICommunicationManager commManager)
    :   base(commManager)
    {
    }

    /// <summary>
    /// Replaces the base list instead of extending it, so bank me(11) is not reported by this
    /// layer.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        List<UInt16> usedMemoryBanks = new List<UInt16>();

        usedMemoryBanks.Add((UInt16)ConstantProvider.me(6));

        return usedMemoryBanks;
    }

    protected override void ReadGroupAddressBank(NetworkNode node)
    {
        // Same length argument and callback as the base version; only the bank and offset differ.
        ReadMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(4), (Byte)ConstantProvider.me(0), OnDmxAddressMessage, node);
    }

    protected override void ReadPersonalityBank(NetworkNode node)
    {
        // Reads with length me(1), matching the one-byte buffer that WritePersonality writes at
        // the same offset.
        ReadMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(7), (Byte)ConstantProvider.me(1), OnPersonalityMessage, node);
    }

    protected override void ReadGroupBanks(NetworkNode node)
    {
        // Size is requested before the address so that, when replies arrive in that order, the
        // inherited OnGroupAddressMessage finds _groupSize already set by StoreGroupSize.
        ReadMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(8), (Byte)ConstantProvider.me(1), StoreGroupSize, node);
        ReadMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(9), (Byte)ConstantProvider.me(1), OnGroupAddressMessage, node);
    }

    protected override void ApplyDmxAddress(Int32 dmxAddress, NetworkNode node)
    {
        var dataToWrite = new Byte[ConstantProvider.me(0)];

        // Same two-byte split as the base class; only the bank and offset it is written to differ.
        dataToWrite[ConstantProvider.me(2)] = (Byte)((dmxAddress >> ConstantProvider.me(5)) & ConstantProvider.me(10));
        dataToWrite[ConstantProvider.me(1)] = (Byte)(dmxAddress & ConstantProvider.me(10));
        UnlockMemoryBank((UInt16)ConstantProvider.me(6), node);
        WriteMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(4), dataToWrite, node);
        LockMemoryBank((UInt16)ConstantProvider.me(6), node);
    }

    protected override void WritePersonality(Byte personality, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again afterwards, following the same
        // pattern as the other write methods.
        UnlockMemoryBank((UInt16)ConstantProvider.me(6), node);

        var dataToWrite = new Byte[ConstantProvider.me(1)];
        dataToWrite[ConstantProvider.me(2)] = personality;
        WriteMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(7), dataToWrite, node);

        LockMemoryBank((UInt16)ConstantProvider.me(6), node);
    }

    protected override void WriteGroupSettings(Int32 groupSize, Int32 groupAddress, NetworkNode node)
    {
        Byte[] dataToWrite;

        UnlockMemoryBank((UInt16)ConstantProvider.me(6), node);

        // Address is written before size, in the same order as the base class; the casts truncate
        // both values to a byte.
        dataToWrite = new Byte[ConstantProvider.me(1)];
        dataToWrite[ConstantProvider.me(2)] = (Byte)groupAddress;
        WriteMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(9), dataToWrite, node);

        dataToWrite = new Byte[ConstantProvider.me(1)];
        dataToWrite[ConstantProvider.me(2)] = (Byte)groupSize;
        WriteMemoryBank((UInt16)ConstantProvider.me(6), (Byte)ConstantProvider.me(8), dataToWrite, node);

        LockMemoryBank((UInt16)ConstantProvider.me(6), node);
    }

    protected void OnPersonalityMessage(CommunicationMessage message)
    {
        // Takes the byte at index me(2) of the reply, the same slot that WritePersonality fills.
        AddPersonalityRow(message.Data[ConstantProvider.me(2)]);
    }

    protected void AddPersonalityRow(Byte personality)
    {
        var row = new Object[ConstantProvider.me(1)];
        // Builds a single-column row; the personality stays typed as Byte when boxed into the
        // Object array.
        row[ConstantProvider.me(2)] = personality;
        FeatureData[Utility.FeatureSet.DriverAddressing.Personality].Rows.Add(row);
    }
}
