/*
 * Keeps one curve-selection byte per node in a DataTable stored in FeatureData, and moves it to
 * and from the device through queued memory-bank operations. Reload and Write clear the table,
 * then queue a read or a write tagged with the feature key and a read/write status. A read's reply
 * reaches OnCurveSelectionMessage, which appends one row. The enabled-state overrides use the same
 * bank as the curve selection, with a different lookup value in the second argument.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CurveSelectionSettingsLoader : EnabledFeature
{
    public CurveSelectionSettingsLoader(ICommunicationManager commManager) : base(commManager)
    {
        // The table name and its only byte column share the feature key, and AddCurveSelectionRow
        // fills that column by position.
        var dt = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, dt);
    }

    /// <summary> Get the curve selection for the specified node.</summary>
    /// <param name="node">The node for which to get curve selection.</param>
    internal void ReloadCurveSelection(NetworkNode node)
    {
        // Clearing before queuing leaves the table empty until the queued read's callback adds the
        // new row.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();

        QueueAction(() => ReadCurveSelectionBank(node),
            FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
            ReadWriteStatus.MemoryBankRead, node);
    }

    /// <summary>
    /// Set the curve selection.
    /// </summary>
    /// <param name="curveSelection">The curve selection.</param>
    /// <param name="node">The node.</param>
    internal void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        // Nothing in this class adds a row after a write, so the table stays empty until
        // ReloadCurveSelection runs.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();

        QueueAction(() => SaveCurveSelectionBank(curveSelection, node),
        FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
        ReadWriteStatus.MemoryBankWrite, node);
    }

    protected override void ReadEnabledStateBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.qd(22),
                       (byte)ConstantLookup.qd(12),
                       (byte)ConstantLookup.qd(7),
                       OnEnabledRead, node);
    }

    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, leaving it locked.
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);

        var data = new byte[ConstantLookup.qd(7)];
        // A new byte array starts as all zeros, so only the flag byte at this index is set.
        data[ConstantLookup.qd(9)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(12), data, node);

        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    protected void ReadCurveSelectionBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(10),
           (byte)ConstantLookup.qd(7), OnCurveSelectionMessage, node);
    }

    protected void SaveCurveSelectionBank(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);

        var data = new byte[ConstantLookup.qd(7)];
        data[ConstantLookup.qd(9)] = curveSelection;
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(10), data, node);

        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    protected override void OnEnabledRead(CommunicationMessage message)
    {
        // Enabled is true only when the byte exactly equals the lookup value, and any other byte
        // reads as disabled.
        ReadEnableDisabled(message.Data[ConstantLookup.qd(9)] == ConstantLookup.qd(7));
    }

    protected void OnCurveSelectionMessage(CommunicationMessage message)
    {
        AddCurveSelectionRow(message.Data[ConstantLookup.qd(9)]);
    }

    protected void AddCurveSelectionRow(byte curveSelection)
    {
        var row = new object[ConstantLookup.qd(7)];
        row[ConstantLookup.qd(9)] = curveSelection;

        // Rows.Add maps the object array to the table's columns by position.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(row);
    }
}
