using CommLayer;
using CommLayerInterface;
using System.Data;
using NetworkLayout;
using Utility;

/// <summary>
/// Keeps a DimToOffValues table alongside the curve-selection table that the base constructor
/// creates, so one loader serves both.
/// </summary>
internal class DimToOffSettingsLoader : CurveSelectionSettingsLoader
{
    /// <summary>
    /// Constructor for the DimToOffSettingsLoader class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public DimToOffSettingsLoader(ICommunicationManager commManager)
        : base(commManager)
    {
        // The column order here must match the row indexes used in AddDimToOffRow, since rows are
        // added as object arrays by position.
        var dt = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dt);
    }

    /// <summary> Get the dim to off values for the specified node.</summary>
    /// <param name="node">The node for which to get dim to off values.</param>
    internal void ReloadDimToOffValues(NetworkNode node)
    {
        // Clearing before queueing means readers see an empty table until the queued read adds a
        // row, not stale values.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();

        QueueAction(() => ReadDimToOffBank(node),
            FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.MemoryBankRead, node);
    }

    /// <summary>
    /// Set the DimToOffValues for a specific node.
    /// </summary>
    /// <param name="values">byte[] of dim to off values.</param>
    ///  <param name="node">The node for which to write profile.</param>
    internal void WriteDimToOffValues(byte [] values, NetworkNode node)
    {
        // The table is cleared on write and nothing here refills it, so a reload is needed to see
        // the written values.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();

        QueueAction(() => SaveDimToOffBank(values, node),
            FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.MemoryBankWrite, node);
    }

    /// <summary> Reads the dim to off values from the memory bank of the specified node.</summary>
    /// <param name="node">The node for which to read dim to off values.</param>
    protected void ReadDimToOffBank(NetworkNode node)
    {
        // Reads the dim-to-off values from the same memory bank that holds the curve selection and
        // enabled flag, at a different offset and length.
        ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(8),
           (byte)ConstantLookup.qd(14), AddDimToOffRow, node);
    }

    /// <summary> Writes the dim to off values to the memory bank of the specified node.</summary>
    /// <param name="values">The dim to off values.</param>
    /// <param name="node">The node for which to write dim to off values.</param>
    protected void SaveDimToOffBank(byte[] values, NetworkNode node)
    {
        // The bank is unlocked, written and relocked in this order; writing without the unlock, or
        // skipping the relock, leaves the device in a different state than the other writers
        // expect.
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(8), values, node);
        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    /// <summary>
    /// Handles the 'DimToOffValues.
    /// </summary>
    /// <param name="message">A message containing the 'DimToOffValues'.</param>
    protected void AddDimToOffRow(CommunicationMessage message)
    {
        // Builds a row matching the table's column order; the enabled flag is stored as a bool by
        // comparing the raw byte, while the two fade times are stored as raw bytes.
        var row = new object[ConstantLookup.qd(14)];
        row[ConstantLookup.qd(9)] = message.Data[ConstantLookup.qd(9)] == ConstantLookup.qd(7);
        row[ConstantLookup.qd(7)] = message.Data[ConstantLookup.qd(7)];
        row[ConstantLookup.qd(13)] = message.Data[ConstantLookup.qd(13)];

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(row);
    }
}
