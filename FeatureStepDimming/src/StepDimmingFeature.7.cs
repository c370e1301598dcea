/*
 * Reads and writes a node's step dimming settings, all kept in one memory bank, through the read,
 * write, unlock and lock helpers of MemoryBankDevice. Each write unlocks the bank, writes, then
 * locks it again. Each read names a callback that turns the reply bytes into rows of the matching
 * FeatureData table under a FeatureSet.StepDimming key. The enabled flag and the four dimming
 * values sit at separate offsets in that bank.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class StepDimmingFeature : MemoryBankDevice
{
    public StepDimmingFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports the single bank this feature uses; it must match the bank number used by every read
    /// and write below.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)ConstantSource.lq(4)
        };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        base.ReadMemoryBank((UInt16)ConstantSource.lq(4),
            (byte)ConstantSource.lq(3),
            (byte)ConstantSource.lq(1),
            new Action<CommunicationMessage>(OnEnabledStateRead),
            node);
    }

    /// <summary>
    /// Stores the enabled flag as one byte, at the same offset that ReadEnabledState reads.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.lq(1) : ConstantSource.lq(0));

        // Unlocking before the write and locking after it brackets the change, so the bank is left
        // locked once the write is queued.
        base.UnlockMemoryBank((UInt16)ConstantSource.lq(4), node);

        byte[] data = new byte[ConstantSource.lq(1)];
        data[ConstantSource.lq(0)] = value;
        base.WriteMemoryBank((UInt16)ConstantSource.lq(4),
            (byte)ConstantSource.lq(3),
            data,
            node);

        base.LockMemoryBank((UInt16)ConstantSource.lq(4), node);
    }

    protected override void ReadDimmingLevels(NetworkNode node)
    {
        base.ReadMemoryBank((UInt16)ConstantSource.lq(4),
            (byte)ConstantSource.lq(5),
            (byte)ConstantSource.lq(3),
            new Action<CommunicationMessage>(OnDimmingLevelsRead),
            node);
    }

    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // The byte layout must mirror OnDimmingLevelsRead, because both sides use the same four
        // indices. A missing key in values throws KeyNotFoundException before the bank is
        // unlocked.
        byte[] array = new byte[ConstantSource.lq(3)];
        array[ConstantSource.lq(0)] = values[FeatureSet.StepDimming.Mode];
        array[ConstantSource.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        array[ConstantSource.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        array[ConstantSource.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];
        byte[] data = array;

        base.UnlockMemoryBank((UInt16)ConstantSource.lq(4), node);

        base.WriteMemoryBank((UInt16)ConstantSource.lq(4),
            (byte)ConstantSource.lq(5),
            data,
            node);

        base.LockMemoryBank((UInt16)ConstantSource.lq(4), node);
    }

    private void OnEnabledStateRead(CommunicationMessage message)
    {
        // The byte is compared with the same constant that the write method stores for enabled.
        bool isEnabled = (message.Data[ConstantSource.lq(0)] < ConstantSource.lq(1) ? 1 : 0) == ConstantSource.lq(0);
        base.FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(isEnabled);
    }

    private void OnDimmingLevelsRead(CommunicationMessage message)
    {
        // Each index here matches the slot that WriteDimmingValues fills for the same key.
        base.FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ConstantSource.lq(0)]);
        base.FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(1)]);
        base.FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(2)]);
        base.FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(6)]);
    }
}
