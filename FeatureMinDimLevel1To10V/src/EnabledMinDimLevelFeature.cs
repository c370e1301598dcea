using System;
using System.Collections;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using MinDimLevelOneToTenVolt = Utility.FeatureSet.MinDimLevelOneToTenVolt;

/// <summary>
/// Class for checking if min dim level is enabled and enabling min dim level, for buses/drivers with memory banks.
/// </summary>
internal class EnabledMinDimLevelFeature : FeatureBase
{
    public EnabledMinDimLevelFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 10 };
    }

    /// <summary>
    /// Queues a read of the enabled state of the min dim level.
    /// </summary>
    internal void ReadEnabled(NetworkNode node)
    {
        // Clears the cached state so that only the result of the queued read is reported.
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => ReadEnabledStateBank(node), MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Queues a write of the enabled state of the min dim level.
    /// </summary>
    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => WriteEnabledStateBank(enabled, node), MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Writing, node);
    }

    /// <inheritdoc/>
    internal override void ReadMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // Same 0 to 6 range check as the write path. This check runs before the queue is touched.
        if (minDimLevel < 0 || minDimLevel > 6)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MinDimLevelOneToTenVolt.MinDimLevel, "0-6"));

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // The level is queued as a write to bank 10 without any scaling.
        QueueAction(() => WriteFeatureBank(minDimLevel, node), MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }

    /// <inheritdoc/>
    protected override void InternalGet(NetworkNode node)
    {
        base.ReadMemoryBank(10, 0x00, 0x0, (m) => InternalGet(m), node);
    }

    /// <inheritdoc/>
    protected override void WriteFeatureBank(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        byte[] dataBytes = new byte[1];
        // Only one byte is stored, and the cast keeps the low 8 bits.
        dataBytes[0] = (byte)minDimLevel;

        // Unlocks the bank first, then writes and locks it again, in that order.
        base.UnlockMemoryBank(10, node);

        base.WriteMemoryBank(10, 0x00, dataBytes, node);

        base.LockMemoryBank(10, node);

    }

    /// <summary>
    /// Reads the enabled state of the min dim level.
    /// </summary>
    protected virtual void ReadEnabledStateBank(NetworkNode node)
    {
        // Reads bank 0xc at offset 0x28, the same place WriteEnabledStateBank writes to.
        base.ReadMemoryBank(0xc, 0x28, 0x0, (m) => OnEnabledStateRead(m), node);
    }

    /// <summary>
    /// Writes the enabled state of the min dim level.
    /// </summary>
    protected virtual void WriteEnabledStateBank(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Byte 0 holds the enabled flag and byte 3 holds 1. After the reverse, enabled gives
        // 1,0,0,1 and disabled gives 1,0,0,0.
        byte[] dataBytes = new byte[4];
        dataBytes[3] = 1;
        dataBytes[0] = Convert.ToByte(enabled);
        Array.Reverse(dataBytes);

        base.WriteCommandEntry(0xc, 0x28, dataBytes, node, true);
    }

    /// <summary>
    /// Action that gets called after the enabled state has been read
    /// </summary>
    /// <param name="message">The communication message</param>
    protected virtual void OnEnabledStateRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the lowest bit of byte 0, so index 5 is bit 5 (mask 0x20) of
        // Data[0].
        bool enabled = new BitArray(message.Data)[5];
        FeatureDataReceived(enabled);
    }

    /// <summary>
    /// Action that gets called after a read memory event
    /// </summary>
    /// <param name="message">The communication message</param>
    private void InternalGet(CommunicationMessage message)
    {
        // The raw byte is reported as it is, with no 2.54 scaling.
        int minDimLevel = message.Data[2];

        FeatureDataReceived(minDimLevel);
    }
}
