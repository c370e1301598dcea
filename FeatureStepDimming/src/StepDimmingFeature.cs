using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Implementation of the Step Dimming feature.
/// </summary>
class StepDimmingFeature : StepDimmingScript
{
    #region Constructors, Public Methods, and Others

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">Communication Manager class.</param>
    public StepDimmingFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Gets list of memory banks that will be used by this feature.
    /// </summary>
    /// <returns>Memory banks used by this feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This must list the same bank that every read and write below uses.
        return new List<ushort> { (ushort)ValueTable.lq(4) };
    }

    /// <summary>
    /// Reads whether step dimming is enabled on the node.
    /// </summary>
    /// <param name="node">Node to read from.</param>
    protected override void ApplyStepDimming(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lq(4),
                       (byte)ValueTable.lq(3),
                       (byte)ValueTable.lq(1),
                       EnabledStatusFill, node);
    }

    /// <summary>
    /// Turns step dimming on or off on the node.
    /// </summary>
    /// <param name="enabled">True to enable step dimming.</param>
    /// <param name="node">Node to write to.</param>
    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        // The enabling and disabling values must stay in step with the test in EnabledStatusFill.
        byte value = (byte)(enabled ? ValueTable.lq(1) : ValueTable.lq(0));

        UnlockMemoryBank((ushort)ValueTable.lq(4), node);
        byte[] data = new byte[ValueTable.lq(1)];
        data[ValueTable.lq(0)] = value;
        // The bank is unlocked before the write and locked again after it; reordering these leaves
        // the write against a locked bank or the bank left open.
        WriteMemoryBank((ushort)ValueTable.lq(4),
                        (byte)ValueTable.lq(3),
                        data,
                        node);
        LockMemoryBank((ushort)ValueTable.lq(4), node);
    }

    /// <summary>
    /// Reads the step dimming mode and dim levels from the node.
    /// </summary>
    /// <param name="node">Node to read from.</param>
    protected override void ReloadValues(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lq(4),
                       (byte)ValueTable.lq(5),
                       (byte)ValueTable.lq(3),
                       ValuesStatusFill, node);
    }

    /// <summary>
    /// Writes the step dimming mode and dim levels to the node.
    /// </summary>
    /// <param name="values">Values to write.</param>
    /// <param name="node">Node to write to.</param>
    protected override void ApplyValues(Dictionary<string, byte> values, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.lq(3)];
        // All four keys must be in values, or the dictionary indexer throws KeyNotFoundException
        // before the bank is unlocked, so nothing is written.
        data[ValueTable.lq(0)] = values[FeatureSet.StepDimming.Mode];
        data[ValueTable.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        data[ValueTable.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        data[ValueTable.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        UnlockMemoryBank((ushort)ValueTable.lq(4), node);
        // This write uses the same bank and offset that ReloadValues reads from, so a reload
        // returns what was just applied.
        WriteMemoryBank((ushort)ValueTable.lq(4),
                        (byte)ValueTable.lq(5),
                        data,
                        node);
        LockMemoryBank((ushort)ValueTable.lq(4), node);
    }

    /// <summary>
    /// Each reply adds one row, so repeated reads build up rows rather than replacing the last one.
    /// </summary>
    private void EnabledStatusFill(CommunicationMessage message)
    {
        // Any stored byte at or above the enabling value reads as enabled, not just the exact
        // value written when turning the feature on.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[ValueTable.lq(0)] >= ValueTable.lq(1));
    }

    private void ValuesStatusFill(CommunicationMessage message)
    {
        // The byte positions here must match the layout ApplyValues writes, or mode and dim levels
        // land in the wrong tables.
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ValueTable.lq(0)]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ValueTable.lq(1)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ValueTable.lq(2)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ValueTable.lq(6)]);
    }
    #endregion
}
