/*
 * Reads and writes device settings held in one memory bank, identified by ConstantTable.qd(22),
 * and exposes the results as DataTables in the inherited FeatureData dictionary. Each constructor
 * registers its own table, so a DimToOffFeature holds both the dim-to-off table and the
 * curve-selection table. Request methods clear the relevant table and queue a lambda together with
 * the table key, a status and the node. A queued read calls ReadMemoryBank with a callback that
 * appends one row. A queued write runs unlock, write and lock in that order. CurveSelectionFeature
 * also overrides the enabled-flag read, write and reply handling from its base.
 */
using System.Collections.Generic;
using System.Data;
using Utility;

internal class DimToOffFeature : CurveSelectionFeature
{
    /// <summary>
    /// The base constructor runs first, so the curve-selection table is already registered before
    /// this one is added under a different key.
    /// </summary>
    public DimToOffFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, table);
    }

    internal void RequestDimToOffRead(NetworkLayout.NetworkNode node)
    {
        // The callback appends rows rather than replacing them, so clearing here drops rows left
        // from earlier reads.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOff(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (CommLayerInterface.ReadWriteStatus)ConstantTable.qd(13), node);
    }

    internal void RequestDimToOffWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The table is cleared on write too, so it stays empty until a later read refills it.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOff(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (CommLayerInterface.ReadWriteStatus)ConstantTable.qd(10), node);
    }

    protected void ReadDimToOff(NetworkLayout.NetworkNode node)
    {
        // The length argument qd(14) is the same value used to size the row array in
        // AppendDimToOffRow.
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(8), (byte)ConstantTable.qd(14), AppendDimToOffRow, node);
    }

    protected void WriteDimToOff(byte[] values, NetworkLayout.NetworkNode node)
    {
        // Every write in these classes unlocks the bank just before writing and locks it again
        // right after.
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);
        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(8), values, node);
        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    /// <summary>
    /// Processes the message from the device and adds it to the DataTable of DimToOffValues in the FeatureData Dictionary.
    /// </summary>
    protected void AppendDimToOffRow(CommLayerInterface.CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        object[] row = new object[ConstantTable.qd(14)];
        // The first stored value becomes a bool by comparing the reply byte with qd(7). The bytes
        // at qd(7) and qd(13) are copied unchanged into the byte columns.
        row[ConstantTable.qd(9)] = message.Data[ConstantTable.qd(9)] == ConstantTable.qd(7);
        row[ConstantTable.qd(7)] = message.Data[ConstantTable.qd(7)];
        row[ConstantTable.qd(13)] = message.Data[ConstantTable.qd(13)];
        rows.Add(row);
    }
}

internal class CurveSelectionFeature : EnabledMinDimLevelCommand
{
    public CurveSelectionFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, table);
    }

    internal void RequestCurveSelectionRead(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelection(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (CommLayerInterface.ReadWriteStatus)ConstantTable.qd(13), node);
    }

    internal void RequestCurveSelectionWrite(byte curveSelection, NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelection(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (CommLayerInterface.ReadWriteStatus)ConstantTable.qd(10), node);
    }

    protected void ReadCurveSelection(NetworkLayout.NetworkNode node)
    {
        // Reads qd(7) bytes at offset qd(10), the same length as the buffer that
        // WriteCurveSelection writes at that offset.
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(10), (byte)ConstantTable.qd(7), HandleCurveSelectionRead, node);
    }

    protected void WriteCurveSelection(byte curveSelection, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);
        byte[] data = new byte[ConstantTable.qd(7)];
        // Only the qd(9) slot is set, and any other slots keep their default of zero.
        data[ConstantTable.qd(9)] = curveSelection;
        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(10), data, node);
        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    protected override void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        // The enabled flag sits at offset qd(12) in the same bank and is read with the same length
        // as the buffer WriteEnabled writes.
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(12), (byte)ConstantTable.qd(7), OnEnabledRead, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);
        byte[] data = new byte[ConstantTable.qd(7)];
        // Conversion.ToByte turns the flag into the stored byte, and OnEnabledRead decodes it by
        // comparing with qd(7).
        data[ConstantTable.qd(9)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(12), data, node);
        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    protected override void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
    {
        // A reply byte equal to qd(7) gives true, and any other value gives false.
        gk(message.Data[ConstantTable.qd(9)] == ConstantTable.qd(7));
    }

    protected void HandleCurveSelectionRead(CommLayerInterface.CommunicationMessage message)
    {
        // Only the byte at index qd(9) of the reply is used.
        AppendCurveSelectionRow(message.Data[ConstantTable.qd(9)]);
    }

    protected void AppendCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;
        object[] row = new object[ConstantTable.qd(7)];
        row[ConstantTable.qd(9)] = curveSelection;
        rows.Add(row);
    }
}
