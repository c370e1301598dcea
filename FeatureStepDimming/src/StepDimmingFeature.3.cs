/*
 * Reads and writes step-dimming settings stored in one memory bank of a network node, using the
 * base class's memory-bank helpers. Reads pass a parser callback that appends decoded values as
 * rows in the FeatureData tables. Writes build a byte buffer and wrap the write in unlock and lock
 * calls on the same bank. The bank number, offsets and lengths all come from ValueProvider.lq.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility.FeatureSet;

internal class StepDimmingFeature : MemoryBankFeature
{
    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)ValueProvider.lq(4) }; }
    protected override void ReadDimmingSettings(NetworkNode node) { ReadMemoryBank((ushort)ValueProvider.lq(4), (byte)ValueProvider.lq(3), (byte)ValueProvider.lq(1), parseStepDimmingEnabled, node); }
    /// <summary>
    /// The byte is compared against lq(1), giving 1 or 0, and that result is matched against lq(0),
    /// so the stored row is a bool.
    /// </summary>
    private void parseStepDimmingEnabled(CommunicationMessage message) { FeatureData[StepDimming.Enabled].Rows.Add((message.Data[ValueProvider.lq(0)] < ValueProvider.lq(1) ? 1 : 0) == ValueProvider.lq(0)); }
    protected override void WriteDimmingSettings(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ValueProvider.lq(1) : ValueProvider.lq(0));
        // The buffer is written at offset lq(3), the same offset that ReadDimmingSettings reads
        // from.
        byte[] data = new byte[ValueProvider.lq(1)];
        data[ValueProvider.lq(0)] = value;
        // The bank is unlocked before the write and locked again right after it.
        UnlockMemoryBank((ushort)ValueProvider.lq(4), node);
        WriteMemoryBank((ushort)ValueProvider.lq(4), (byte)ValueProvider.lq(3), data, node);
        LockMemoryBank((ushort)ValueProvider.lq(4), node);
    }
    protected override void ReadDimmingLevels(NetworkNode node) { ReadMemoryBank((ushort)ValueProvider.lq(4), (byte)ValueProvider.lq(5), (byte)ValueProvider.lq(3), parseStepDimmingLevels, node); }
    /// <summary>
    /// Each message adds one row to each of the four level tables.
    /// </summary>
    private void parseStepDimmingLevels(CommunicationMessage message)
    {
        FeatureData[StepDimming.Mode].Rows.Add(message.Data[ValueProvider.lq(0)]);
        FeatureData[StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ValueProvider.lq(1)]);
        FeatureData[StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ValueProvider.lq(2)]);
        FeatureData[StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ValueProvider.lq(6)]);
    }
    protected override void WriteDimmingLevels(Dictionary<string, byte> values, NetworkNode node)
    {
        // The buffer size and the offset lq(5) match ReadDimmingLevels, so each field is written
        // at the index it is read from. If any of the four keys is missing, the indexer throws
        // before anything is sent.
        byte[] data = new byte[ValueProvider.lq(3)];
        data[ValueProvider.lq(0)] = values[StepDimming.Mode];
        data[ValueProvider.lq(1)] = values[StepDimming.BiLevelActiveDimLevel];
        data[ValueProvider.lq(2)] = values[StepDimming.TriLevelLine1ActiveDimLevel];
        data[ValueProvider.lq(6)] = values[StepDimming.TriLevelLine2ActiveDimLevel];
        UnlockMemoryBank((ushort)ValueProvider.lq(4), node);
        WriteMemoryBank((ushort)ValueProvider.lq(4), (byte)ValueProvider.lq(5), data, node);
        LockMemoryBank((ushort)ValueProvider.lq(4), node);
    }
}
