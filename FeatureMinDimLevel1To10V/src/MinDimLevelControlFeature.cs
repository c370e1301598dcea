using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// The MinDimLevel feature for controllers.
/// </summary>
internal class MinDimLevelControlFeature : BankedFeatureBase
{
    /// <inheritdoc/>
    public MinDimLevelControlFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBank.OccupancyControlStatusBlockBank };
    }

    internal void ReadEnabledState(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => ReadEnabled(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Reading, node);
    }

    internal void WriteEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabled(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// The value is written as it is, without scaling, unlike the V1 and V2 features.
    /// </summary>
    internal override void QueueMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < (int) ByteValueLimits.MinValue || minDimLevel > (int) ByteValueLimits.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(minDimLevel), $"[{ByteValueLimits.MinValue}, {ByteValueLimits.MaxValue}]"));
        }
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        // The status is set to Writing and the table cleared first, so a reader sees no old value
        // while the write waits in the queue.
        QueueAction(() => WriteMinDimLevel(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }

    /// <inheritdoc />
    protected override void ReadMinDimLevel(NetworkNode node)
    {
        // Reads one byte from the same offset the write uses, so the value read back is the one
        // stored.
        ReadMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, (byte)ByteOffset.OccOneToTenBankDimLevelValue, 1, OnMinDimLevelReceived, node);
    }

    /// <inheritdoc />
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        var data = new byte[1];
        // The range check in QueueMinDimLevel keeps this cast from truncating.
        data[0] = (byte) minDimLevel;
        UnlockMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, node);
        WriteMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, (byte)ByteOffset.OccOneToTenBankDimLevelValue, data, node);
        LockMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, node);
    }

    /// <summary>
    /// Gets the value of the enable bit to determine whether or not the ministra should be enabled or disabled
    /// </summary>
    protected virtual void ReadEnabled(NetworkNode node)
    {
        // Reads from OccupancyBankSixEntryFour, while WriteEnabled sends a command entry to the
        // same bank.
        ReadMemoryBank((ushort)MemoryBank.OccupancyBankSixEntryFour, (byte)ByteOffset.OccOneToTenBankTwelveForTimeDimToOffValuesandEnableLocation, 1, OnEnabledReceived, node);
    }
    /// <summary>
    /// Sets the value of the enable bit to determine whether or not the ministra should be enabled or disabled
    /// </summary>
    protected virtual void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The pair is built as location then flag, then reversed, so the flag byte goes first.
        var data = new byte[2];
        data[0] = (byte)NumericGenericValue.CommandDataLocation;
        data[1] = Convert.ToByte(enabled);
        Array.Reverse(data);
        WriteCommandEntry((ushort)MemoryBank.OccupancyBankSixEntryFour, 2, data, node, true);
    }

    /// <summary>
    /// Callback function to process the enable bit report
    /// </summary>
    /// <param name="message"></param>
    protected virtual void OnEnabledReceived(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of byte 0, so CommandDataLocation
        // picks a bit index, not a byte.
        var data = new System.Collections.BitArray(message.Data);
        SetFeatureValue(data[(int)NumericGenericValue.CommandDataLocation]);
    }
    /// <summary>
    /// Callback function to process the MinDimLevel report
    /// </summary>
    /// <param name="message"></param>
    private void OnMinDimLevelReceived(CommunicationMessage message)
    {
        int dimLevel = message.Data[0];
        SetFeatureValue(dimLevel);
    }
}
