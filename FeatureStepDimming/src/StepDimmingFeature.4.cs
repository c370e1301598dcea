/*
 * Reads and writes a node's step-dimming settings through one memory bank, leaving the transport
 * calls to the MemoryBankFeature base. Each read passes ReadMemoryBank a callback, which turns the
 * reply bytes into rows of the FeatureData tables keyed by StepDimming names. Each write builds a
 * byte array and brackets the write with an unlock and a lock of the same bank. The enable flag
 * and the dimming block are read and written at different positions in that bank.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using Utility.FeatureSet;

internal class StepDimmingFeature : MemoryBankFeature
{
    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports the single bank id that every read and write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> results = new List<ushort>
        {
            (ushort)ConstantProvider.lq(4),
        };
        return results;
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        // StoreBooleanValue handles the reply, so the result lands in FeatureData rather than
        // being returned here.
        this.ReadMemoryBank((ushort)ConstantProvider.lq(4), (byte)ConstantProvider.lq(3), (byte)ConstantProvider.lq(1),
            StoreBooleanValue, node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        // The bool becomes one byte, either ConstantProvider.lq(1) or lq(0), written at the same
        // position the enable read uses.
        byte flag = (byte)(on ? ConstantProvider.lq(1) : ConstantProvider.lq(0));
        byte[] value = new byte[ConstantProvider.lq(1)];
        value[ConstantProvider.lq(0)] = flag;

        // Unlock, write, lock must run in this order so the bank is locked again once written.
        UnlockMemoryBank((ushort)ConstantProvider.lq(4), node);
        WriteMemoryBank((ushort)ConstantProvider.lq(4), (byte)ConstantProvider.lq(3), value, node);
        LockMemoryBank((ushort)ConstantProvider.lq(4), node);
    }

    protected override void ReadDimmingBank(NetworkNode node)
    {
        // The dimming block sits at a different position from the enable flag, and StoreModeValue
        // splits the reply across four tables.
        this.ReadMemoryBank((ushort)ConstantProvider.lq(4), (byte)ConstantProvider.lq(5), (byte)ConstantProvider.lq(3),
            StoreModeValue, node);
    }

    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        byte[] settings = new byte[ConstantProvider.lq(3)];
        // Every key read here must exist in values, or the dictionary indexer throws
        // KeyNotFoundException.
        settings[ConstantProvider.lq(0)] = values[StepDimming.Mode];
        settings[ConstantProvider.lq(1)] = values[StepDimming.BiLevelActiveDimLevel];
        settings[ConstantProvider.lq(2)] = values[StepDimming.TriLevelLine1ActiveDimLevel];
        settings[ConstantProvider.lq(6)] = values[StepDimming.TriLevelLine2ActiveDimLevel];

        UnlockMemoryBank((ushort)ConstantProvider.lq(4), node);
        WriteMemoryBank((ushort)ConstantProvider.lq(4), (byte)ConstantProvider.lq(5), settings, node);
        LockMemoryBank((ushort)ConstantProvider.lq(4), node);
    }

    private void StoreBooleanValue(CommunicationMessage message)
    {
        object[] row = new object[ConstantProvider.lq(1)];
        // Stores a bool from comparing the first reply byte with ConstantProvider.lq(1), and each
        // call appends one row to the Enabled table.
        row[ConstantProvider.lq(0)] = (message.Data[ConstantProvider.lq(0)] < ConstantProvider.lq(1) ? 1 : 0) == ConstantProvider.lq(0);
        base.FeatureData[StepDimming.Enabled].Rows.Add(row);
    }

    private void StoreModeValue(CommunicationMessage message)
    {
        object[] modeRow = new object[ConstantProvider.lq(1)];
        // Each setting gets its own one-column row from the reply byte at the index
        // WriteDimmingValues fills, so the read and write layouts match.
        modeRow[ConstantProvider.lq(0)] = message.Data[ConstantProvider.lq(0)];
        base.FeatureData[StepDimming.Mode].Rows.Add(modeRow);

        object[] biLevelRow = new object[ConstantProvider.lq(1)];
        biLevelRow[ConstantProvider.lq(0)] = message.Data[ConstantProvider.lq(1)];
        base.FeatureData[StepDimming.BiLevelActiveDimLevel].Rows.Add(biLevelRow);

        object[] line1Row = new object[ConstantProvider.lq(1)];
        line1Row[ConstantProvider.lq(0)] = message.Data[ConstantProvider.lq(2)];
        base.FeatureData[StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(line1Row);

        object[] line2Row = new object[ConstantProvider.lq(1)];
        line2Row[ConstantProvider.lq(0)] = message.Data[ConstantProvider.lq(6)];
        base.FeatureData[StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(line2Row);
    }
}
