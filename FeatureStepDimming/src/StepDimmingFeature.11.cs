using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Controls the step dimming features
/// </summary>
internal class StepDimmingFeature : MemoryBankFeature
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">The communication manager to use.</param>
    public StepDimmingFeature(ICommunicationManager commManager) //Comm Manager provided based on constructor
        : base(commManager) //Calls the base class constructor with the matching signature
    {
    }

    /// <summary>
    /// Specifies the memory banks that this feature uses.
    /// </summary>
    /// <returns>A list of memory banks that are used.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Both read and write paths address only this bank, so it is the single bank reported.
        return new List<ushort>() { (ushort)ValueTable.lq(4) };
    }

    /// <summary>
    /// Read the enabled state from the node.
    /// </summary>
    /// <param name="node">The node to get data from.</param>
    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lq(4), (byte)ValueTable.lq(3), (byte)ValueTable.lq(1), OnEnabledStateRead, node);
    }

    /// <summary>
    /// Writes the enabled state to the node.
    /// The memory bank is unlocked before the write and locked again afterwards.
    /// </summary>
    /// <param name="enabled">Whether step dimming is enabled.</param>
    /// <param name="node">The network node to send the write message to.</param>
    protected override void WriteTopLevelMode(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        // Start from the disabled value and replace it only when enabled, so the byte is always
        // one of the two values.
        byte mode = (byte)ValueTable.lq(0);
        if (on)
        {
            mode = (byte)ValueTable.lq(1);
        }

        // The write sits between unlock and lock. Keep the three calls together and in this order
        // so the bank is relocked after every write.
        UnlockMemoryBank((ushort)ValueTable.lq(4), node);

        byte[] data = new byte[ValueTable.lq(1)];
        data[ValueTable.lq(0)] = mode;
        WriteMemoryBank((ushort)ValueTable.lq(4), (byte)ValueTable.lq(3), data, node);

        LockMemoryBank((ushort)ValueTable.lq(4), node);
    }

    /// <summary>
    /// Read the mode and the active dimming levels from the node.
    /// </summary>
    /// <param name="node">The node to get data from.</param>
    protected override void ReadModeBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lq(4), (byte)ValueTable.lq(5), (byte)ValueTable.lq(3), OnModeBankRead, node);
    }

    /// <summary>
    /// Write the mode and the active dimming level on each line.
    /// The memory bank is unlocked before the write and locked again afterwards.
    /// </summary>
    /// <param name="values">The mode and the active dim levels for all lines.</param>
    /// <param name="node">The network node to send the write message to.</param>
    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // The buffer length matches the read length used in ReadModeBank, so a write covers
        // exactly the block that a read returns.
        byte[] active_dim_levels = new byte[ValueTable.lq(3)];
        // All four keys must be present in values; a missing key throws KeyNotFoundException
        // before the bank is unlocked, so nothing is written.
        active_dim_levels[ValueTable.lq(0)] = values[FeatureSet.StepDimming.Mode];
        active_dim_levels[ValueTable.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        active_dim_levels[ValueTable.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        // The second tri-level line sits at index lq(6), not lq(3). It must stay in step with the
        // index read in OnModeBankRead, or the two lines' levels swap or go astray.
        active_dim_levels[ValueTable.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        // Same unlock, write, lock sequence as WriteTopLevelMode, on the same bank but at the mode
        // offset rather than the enabled-state offset.
        UnlockMemoryBank((ushort)ValueTable.lq(4), node);
        WriteMemoryBank((ushort)ValueTable.lq(4), (byte)ValueTable.lq(5), active_dim_levels, node);
        LockMemoryBank((ushort)ValueTable.lq(4), node);
    }

    /// <summary>
    /// Stores the enabled state received from the node.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void OnEnabledStateRead(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.StepDimming.Enabled].Rows;
        object[] row = new object[ValueTable.lq(1)];
        // The stored enabled flag is a bool taken from the first response byte only; any other
        // bytes in the response are ignored.
        row[ValueTable.lq(0)] = (message.Data[ValueTable.lq(0)] < ValueTable.lq(1) ? 1 : 0) == ValueTable.lq(0);
        rows.Add(row);
    }

    /// <summary>
    /// Stores the mode and the active dimming levels received from the node.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void OnModeBankRead(CommunicationMessage message)
    {
        DataRowCollection modeRows = FeatureData[FeatureSet.StepDimming.Mode].Rows;
        object[] modeRow = new object[ValueTable.lq(1)];
        // Byte positions mirror the layout written by WriteDimmingValues. Each read appends one
        // row per feature table, so repeated reads add rows rather than replacing them.
        modeRow[ValueTable.lq(0)] = message.Data[ValueTable.lq(0)];
        modeRows.Add(modeRow);

        DataRowCollection biLevelRows = FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows;
        object[] biLevelRow = new object[ValueTable.lq(1)];
        biLevelRow[ValueTable.lq(0)] = message.Data[ValueTable.lq(1)];
        biLevelRows.Add(biLevelRow);

        DataRowCollection triLevelLineOneRows = FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows;
        object[] triLevelLineOneRow = new object[ValueTable.lq(1)];
        triLevelLineOneRow[ValueTable.lq(0)] = message.Data[ValueTable.lq(2)];
        triLevelLineOneRows.Add(triLevelLineOneRow);

        DataRowCollection triLevelLineTwoRows = FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows;
        object[] triLevelLineTwoRow = new object[ValueTable.lq(1)];
        triLevelLineTwoRow[ValueTable.lq(0)] = message.Data[ValueTable.lq(6)];
        triLevelLineTwoRows.Add(triLevelLineTwoRow);
    }
}
