/*
 * Reads and writes a node's step-dimming settings in one memory bank: an enabled flag and a block
 * holding the mode and dim levels. Read methods request bytes from the bank and pass the reply to
 * a callback. The callback appends the parsed values as rows to FeatureData under the matching
 * StepDimming key. Write methods issue an unlock before each memory write and a lock after it,
 * both on the same bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


internal class StepDimmingFeature : IFeatureSetProtocol
{
    /// <summary>
    /// Every read and write in this class targets this one bank, and it is the only entry
    /// UsedMemoryBanks reports.
    /// </summary>
    private static readonly ushort STEP_DIMMING_MEMORY_BANK = (ushort)bl.lq(4);
    private static readonly byte STEP_DIMMING_START_OFFSET = (byte)bl.lq(3);
    private static readonly byte NEW_FORMAT_AWARE_AREA_OFFSET = (byte)bl.lq(5);
    private static readonly byte BYTE_COUNT_ONE = (byte)bl.lq(1);
    private static readonly byte LEVELS_BYTE_COUNT = (byte)bl.lq(3);
    private static readonly byte STEP_DIMMING_ENABLED = (byte)bl.lq(1);
    private static readonly byte STEP_DIMMING_DISABLED = (byte)bl.lq(0);
    private static readonly int ENABLED_OFFSET = bl.lq(0);
    private static readonly int MODE_OFFSET = bl.lq(0);
    private static readonly int BI_LEVEL_POS = bl.lq(1);
    private static readonly int TRI_LEVEL_L1_POS = bl.lq(2);
    private static readonly int TRI_LEVEL_L2_POS = bl.lq(6);

    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            STEP_DIMMING_MEMORY_BANK
        };
    }

    protected override void ReadEnabledState( NetworkNode node)
    {
        ReadMemoryBank(STEP_DIMMING_MEMORY_BANK, STEP_DIMMING_START_OFFSET, BYTE_COUNT_ONE, ResponseReadEnabledMemoryBank, node);
    }

    protected override void WriteEnabledState( bool enabled,  NetworkNode node)
    {
        // For example, passing true writes the single byte STEP_DIMMING_ENABLED at
        // STEP_DIMMING_START_OFFSET.
        var value = enabled ? STEP_DIMMING_ENABLED : STEP_DIMMING_DISABLED;
        UnlockMemoryBank(STEP_DIMMING_MEMORY_BANK, node);
        WriteMemoryBank(STEP_DIMMING_MEMORY_BANK, STEP_DIMMING_START_OFFSET, new byte[1] { value }, node);
        LockMemoryBank(STEP_DIMMING_MEMORY_BANK, node);
    }

    protected override void ReadDimmingLevels( NetworkNode node)
    {
        ReadMemoryBank(STEP_DIMMING_MEMORY_BANK, NEW_FORMAT_AWARE_AREA_OFFSET, LEVELS_BYTE_COUNT, ResponseReadAllMemoryBanks, node);
    }

    protected override void WriteDimmingLevels( Dictionary<string, byte> values,  NetworkNode node)
    {
        var bytes = new[]
        {
            values[FeatureSet.StepDimming.Mode],
            values[FeatureSet.StepDimming.BiLevelActiveDimLevel],
            values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel],
            values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]        
        };

        UnlockMemoryBank(STEP_DIMMING_MEMORY_BANK, node);
        WriteMemoryBank(STEP_DIMMING_MEMORY_BANK, NEW_FORMAT_AWARE_AREA_OFFSET, bytes, node);
        LockMemoryBank(STEP_DIMMING_MEMORY_BANK, node);
    }

    // ResponseReadEnabledMemoryBank
    private void ResponseReadEnabledMemoryBank(CommunicationMessage message)
    {
        // A reply byte at or above STEP_DIMMING_ENABLED reads as true, so any larger value also
        // counts as enabled. Each reply appends a new row and does not replace earlier ones.
        var featureData = FeatureData[FeatureSet.StepDimming.Enabled].Rows;
        featureData.Add(new object[] { message.Data[ENABLED_OFFSET] >= STEP_DIMMING_ENABLED });
    }

    // ResponseReadAllMemoryBanks
    private void ResponseReadAllMemoryBanks(CommunicationMessage message)
    {
        // Splits one levels reply into four single-byte rows, one for each StepDimming key, taken
        // from fixed positions in message.Data.
        var featureData = FeatureData[FeatureSet.StepDimming.Mode].Rows;
        featureData.Add(new object[] { message.Data[MODE_OFFSET] });

        featureData = FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows;
        featureData.Add(new object[] { message.Data[BI_LEVEL_POS] });

        featureData = FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows;
        featureData.Add(new object[] { message.Data[TRI_LEVEL_L1_POS] });

        featureData = FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows;
        featureData.Add(new object[] { message.Data[TRI_LEVEL_L2_POS] });
    }
}
