/*
 * Subclass of FeatureLayout that keeps DMX address, personality and group settings in bank
 * MemoryLayoutConstants.me(6), at different positions, and adds personality support. It reuses the
 * inherited callbacks ApplyDmxAddressMessage, StoreGroupSize and ApplyGroupAddressMessage, so for
 * those fields only the bank and position change. Personality is read through
 * ApplyPersonalityMessage into its own FeatureData table and written by WritePersonality.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;

using CommLayer;
using CommLayerInterface;

using Utility;

using FeatureGenerics;

class LegacyFeatureLayout : FeatureLayout
{
    internal LegacyFeatureLayout(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Replaces the base list, so bank me(11) is not reported for this layout.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)MemoryLayoutConstants.me(6),
        };
    }

    /// <summary>
    /// Uses the same two-byte, high-byte-first field as the base class, but at me(4) of bank me(6),
    /// decoded by the inherited ApplyDmxAddressMessage.
    /// </summary>
    protected override void ReadDmxAddressBank(NetworkNode node)
    {
        ReadMemoryBank(
           (ushort)MemoryLayoutConstants.me(6),
           (byte)MemoryLayoutConstants.me(4),
           2,
           ApplyDmxAddressMessage, node);
    }

    protected override void ReadPersonalityBank(NetworkNode node)
    {
        // Personality is one byte at me(7); ApplyPersonalityMessage turns the reply into a row.
        ReadMemoryBank(
           (ushort)MemoryLayoutConstants.me(6),
           (byte)MemoryLayoutConstants.me(7),
           1,
           ApplyPersonalityMessage, node);
    }

    protected override void ReadGroupSettingBanks(NetworkNode node)
    {
        // The size at me(8) is requested before the address at me(9), because
        // ApplyGroupAddressMessage reads the _groupSize that StoreGroupSize sets.
        ReadMemoryBank(
           (ushort)MemoryLayoutConstants.me(6),
           (byte)MemoryLayoutConstants.me(8),
           1,
           StoreGroupSize, node);

        ReadMemoryBank(
           (ushort)MemoryLayoutConstants.me(6),
           (byte)MemoryLayoutConstants.me(9),
           1,
           ApplyGroupAddressMessage, node);
    }

    protected override void WriteDmxAddress(Int32 dmxAddress, NetworkNode node)
    {
        Byte[] dmxAddressBuffer = new Byte[2];

        // 513 becomes {0x02, 0x01}, which ApplyDmxAddressMessage reassembles into 513.
        dmxAddressBuffer[0] = (Byte)((dmxAddress >> 8) & 0xff);
        dmxAddressBuffer[1] = (Byte)(dmxAddress & 0xff);

        UnlockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);
        WriteMemoryBank((ushort)MemoryLayoutConstants.me(6),
            (byte)MemoryLayoutConstants.me(4),
            dmxAddressBuffer, node);
        LockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);
    }

    protected override void WritePersonality(Byte personality, NetworkNode node)
    {
        // The personality byte is written unchanged, between an unlock and a lock of bank me(6).
        UnlockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);

        WriteMemoryBank((ushort)MemoryLayoutConstants.me(6),
                        (byte)MemoryLayoutConstants.me(7),
                        new byte[1]
                        { personality },
                        node);

        LockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);
    }

    protected override void WriteGroupSettings(Int32 groupSize, Int32 groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);

        // The address goes to me(9) and the size to me(8); the casts keep only the low byte, so
        // 256 is stored as 0.
        WriteMemoryBank((ushort)MemoryLayoutConstants.me(6),
                        (byte)MemoryLayoutConstants.me(9),
                        new byte[1]
                        { (byte)groupAddress },
                        node);

        WriteMemoryBank((ushort)MemoryLayoutConstants.me(6),
                        (byte)MemoryLayoutConstants.me(8),
                        new byte[1]
                        { (byte)groupSize },
                        node);

        LockMemoryBank((ushort)MemoryLayoutConstants.me(6), node);
    }

    protected void ApplyPersonalityMessage(CommunicationMessage message)
    {
        // Only the first byte of the reply is used.
        AddPersonalityRow(message.Data[0]);
    }

    protected void AddPersonalityRow(Byte personality)
    {
        // A one-column row holding the raw personality byte.
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new Object[]
        {
            personality,
        });
    }
}
