/*
 * Maps step-dimming settings onto memory bank 0x4 of a network node. Reads append decoded values
 * as rows to FeatureData tables, and writes wrap fixed-offset byte writes between unlocking and
 * relocking the bank.
 */
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using StepDimming = Utility.FeatureSet.StepDimming;

internal class StepDimmingMemoryHandler : FeatureBase
{
    public StepDimmingMemoryHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 0x4 };
    }

    protected override void ReadDimmingSettings(NetworkNode node)
    {
        // Reads the single byte at offset 0x3 that WriteDimmingEnabled writes; any nonzero value
        // is stored as true.
        ReadMemoryBank(0x4, 0x3, 0x1,
            (message) => { FeatureData[StepDimming.Enabled].Rows.Add((message.Data[0] < 1) == false); },
            node
        );
    }

    protected override void WriteDimmingEnabled(bool enabled, NetworkNode node)
    {
        var stepDimmingEnabledValue = (byte)(enabled ? 1 : 0);

        UnlockMemoryBank(0x4, node);
        WriteMemoryBank(0x4, 0x3, new byte[] { stepDimmingEnabledValue }, node);
        LockMemoryBank(0x4, node);
    }

    protected override void ReadDimmingMode(NetworkNode node)
    {
        ReadMemoryBank(0x4, 0x5, 0x7,
                (message) =>
                {
                    FeatureData[StepDimming.Mode].Rows.Add(message.Data[0]);
                    FeatureData[StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[1]);
                    FeatureData[StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[2]);
                    FeatureData[StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[6]);
                },
                node
        );
    }

    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        var data = new byte[3];
        // All four keys must be present; a missing one throws before the bank is unlocked.
        data[0] = values[StepDimming.Mode];
        data[1] = values[StepDimming.BiLevelActiveDimLevel];
        data[2] = values[StepDimming.TriLevelLine1ActiveDimLevel];
        var triLevelLine2Data = new byte[] { values[StepDimming.TriLevelLine2ActiveDimLevel] };

        UnlockMemoryBank(0x4, node);
        WriteMemoryBank(0x4, 0x5, data, node);
        WriteMemoryBank(0x4, 0x5 + 6, triLevelLine2Data, node);
        LockMemoryBank(0x4, node);
    }
}
