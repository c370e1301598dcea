using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Newer firmware variant: the minimum level is stored as a raw percent, and a separate enabled
/// flag can be read and written.
/// </summary>
internal class EnabledFeatureHandler : MemoryBankFeatureBase
{
    public EnabledFeatureHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// A list of memory banks that should be saved and restored along with the device settings when replacing or swapping devices.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.oe(11) };
    }

    /// <summary>
    /// Read One to Ten Min Dim Level Enabled
    /// </summary>
    /// <param name="node">Node to send to</param>
    internal void QueueEnabledRead(NetworkNode node)
    {
        // Cleared before queuing so callers see only the value this read returns.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() =>
            ReadEnabledBank(node),
            FeatureSet.MinDimLevelOneToTenVolt.Enabled,
            ReadWriteStatus.OnlyRead, node);
    }

    /// <summary>
    /// Write One to Ten Min Dim Level Enabled
    /// </summary>
    /// <param name="enabled">value to write</param>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() =>
            WriteEnabledBank(enabled, node),
            FeatureSet.MinDimLevelOneToTenVolt.Enabled,
            ReadWriteStatus.OnlyWrite, node);
    }

    /// <summary>
    /// Sets the minimum dim level for the ballast
    /// </summary>
    /// <param name="minDimLevel">The minimum dim level in percent</param>
    /// <param name="node">Node to send on</param>
    internal override void QueueMinDimLevelWrite(int minDimLevel, NetworkNode node)
    {
        // This variant has its own lower bound. The value is queued unscaled, because this
        // firmware stores the percent directly.
        if (minDimLevel < ConstantLookup.oe(2) || minDimLevel > ConstantLookup.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "0%", "10%"));
        }

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() =>
            WriteMinDimLevelBank(minDimLevel, node),
            FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.OnlyWrite,
            node);
    }

    /// <summary>
    /// Read 1-10V min dim level from memory bank
    /// </summary>
    /// <param name="node">Node to send to</param>
    protected override void DALReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(11), (byte)ConstantLookup.oe(1), (byte)ConstantLookup.oe(0), ReadMinDimLevelCallback, node);
    }

    /// <summary>
    /// Write 1-10V min dim level to memory bank
    /// </summary>
    /// <param name="minDimLevel">The min dim level to write</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        // Only the element picked by the index is set. Any other bytes in the buffer stay zero and
        // are written as zero.
        byte[] levelData = new byte[ConstantLookup.oe(0)];
        levelData[ConstantLookup.oe(2)] = (byte)minDimLevel;
        // Unlock, write and lock must stay in this order, or the write is refused or the bank is
        // left open.
        UnlockMemoryBank((ushort)ConstantLookup.oe(11), node);
        WriteMemoryBank((ushort)ConstantLookup.oe(11), (byte)ConstantLookup.oe(1), levelData, node);
        LockMemoryBank((ushort)ConstantLookup.oe(11), node);
    }

    /// <summary>
    /// Read One to Ten Min Dim Level Enabled
    /// </summary>
    /// <param name="node">Node to send to</param>
    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(12), (byte)ConstantLookup.oe(13), (byte)ConstantLookup.oe(0), OnEnabledBankRead, node);
    }

    /// <summary>
    /// Write One to Ten Min Dim Level Enabled
    /// </summary>
    /// <param name="enabled">Value to write</param>
    /// <param name="node">Node to send to</param>
    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] dataToWrite = new byte[ConstantLookup.oe(4)];
        // Both bytes are placed before the reversal, so their final positions in the sent data are
        // mirrored.
        dataToWrite[ConstantLookup.oe(2)] = (byte)ConstantLookup.oe(3);
        dataToWrite[ConstantLookup.oe(0)] = Convert.ToByte(enabled);
        // Reverses the buffer into the byte order the command entry expects.
        Array.Reverse(dataToWrite);
        WriteCommandEntry((ushort)ConstantLookup.oe(14), (byte)ConstantLookup.oe(4), dataToWrite, node, true);
    }

    /// <summary>
    /// Read One to Ten Min Dim Level Enabled Callback
    /// </summary>
    /// <param name="message">Response message</param>
    protected virtual void OnEnabledBankRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte, so the index
        // counts across the bytes in that order.
        BitArray bits = new BitArray(message.Data);
        CompleteRead(bits[ConstantLookup.oe(3)]);
    }

    /// <summary>
    /// Callback for reading min dim level
    /// </summary>
    /// <param name="message">Message received back</param>
    private void ReadMinDimLevelCallback(CommunicationMessage message)
    {
        // The level is taken as a raw byte with no scaling, matching WriteMinDimLevelBank.
        int val = message.Data[ConstantLookup.oe(2)];

        CompleteRead(val);
    }
}
