/*
 * Reads and writes step-dimming settings for a network node in memory bank CONTROL_PROGRAM_3
 * through the base class's bank operations. Each read passes a callback that decodes the returned
 * bytes and appends the values as rows in the matching FeatureData tables. Each write unlocks the
 * bank, writes, then locks it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class StepDimmingFeature : FeatureDeviceBase
{
    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// CONTROL_PROGRAM_3 is the only bank this feature reports using.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3 };
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, (byte)StepDimmingLocation.ENABLED, 1, this.OnEnabledRead, node);
    }

    protected override void WriteEnabled(Boolean enabled, NetworkNode node)
    {
        byte on = (byte)(enabled ? 1 : 0);

        // The write sits between unlock and lock, so the bank is locked again afterwards.
        base.UnlockMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, node);

        byte[] data = new byte[1];
        data[0] = on;
        base.WriteMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, (byte)StepDimmingLocation.ENABLED, data, node);

        base.LockMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, node);
    }

    protected override void ReadMode(NetworkNode node)
    {
        // One 7-byte read fetches the mode and all three dim levels together, and OnModeRead
        // splits them.
        base.ReadMemoryBank(
            (ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3,
            (byte)StepDimmingLocation.MODE,
            7,
            this.OnModeRead,
            node);
    }

    protected override void WriteDimmingValues(Dictionary<String, byte> values, NetworkNode node)
    {
        // The StepDimmingLocation values index this buffer, so its layout mirrors the bank
        // offsets; any byte not set stays zero and is still written. A missing dictionary key
        // throws KeyNotFoundException before the bank is unlocked.
        byte[] data = new byte[7];

        data[(int)StepDimmingLocation.MODE] = values[FeatureSet.StepDimming.Mode];
        data[(int)StepDimmingLocation.BILEVEL_ACTIVE_DIMLEVEL] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        data[(int)StepDimmingLocation.TRILEVEL_LINE1_ACTIVE_DIMLEVEL] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        data[(int)StepDimmingLocation.TRILEVEL_LINE2_ACTIVE_DIMLEVEL] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        base.UnlockMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, node);
        base.WriteMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, (byte)StepDimmingLocation.MODE, data, node);
        base.LockMemoryBank((ushort)MemoryConfig.MemoryBank.CONTROL_PROGRAM_3, node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled; for example 2 reads as true.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[0] >= 1);
    }

    private void OnModeRead(CommunicationMessage message)
    {
        // Values are appended as new rows rather than replacing earlier rows.
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[(int)StepDimmingLocation.MODE]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[(int)StepDimmingLocation.BILEVEL_ACTIVE_DIMLEVEL]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[(int)StepDimmingLocation.TRILEVEL_LINE1_ACTIVE_DIMLEVEL]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[(int)StepDimmingLocation.TRILEVEL_LINE2_ACTIVE_DIMLEVEL]);
    }
}
