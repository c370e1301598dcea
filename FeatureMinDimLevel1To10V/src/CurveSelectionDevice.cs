/*
 * Reads and writes a curve-selection byte and an enabled flag on a network node through
 * memory-bank access. The constructor registers a one-column byte table in the shared FeatureData
 * under the CurveSelection key. The refresh and reset methods clear that table and queue a read or
 * write through the base class. Read replies come back through callbacks that either add a table
 * row or set the enabled state. Each write unlocks the bank, writes a buffer, then locks the bank
 * again.
 */
using Utility;
using Utility.FeatureSet;
using CommLayer;
using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;

internal class CurveSelectionDevice : MinDimLevelControlFeature
{
    public CurveSelectionDevice(ICommunicationManager commManager) : base(commManager)
    {
        // The table name, the column name and the FeatureData key are all the same CurveSelection
        // key, which the other methods use to find this table.
        var curveSelection = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
        curveSelection.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, curveSelection);
    }

    internal void RefreshCurveData(NetworkNode node)
    {
        // Clearing first leaves the table empty until HandleCurveReadResponse adds the value that
        // was read.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(delegate () { ReadCurveSelection(node); }, MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantTable.Get(4), node);
    }

    internal void ResetCurveSelection(Byte curveSelection, NetworkNode node)
    {
        // The write path adds no row, so the table stays empty until a later refresh reads the
        // value back.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(delegate () { WriteCurveSelection(curveSelection, node); }, MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantTable.Get(3), node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(14), (byte)ConstantTable.Get(0), OnEnabledReceived, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // Unlock must come before the write and lock after it, and all three use the same bank
        // that ReadEnabled reads.
        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        var data = new Byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(2)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(14), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }

    protected void ReadCurveSelection(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(3), (byte)ConstantTable.Get(0), HandleCurveReadResponse, node);
    }

    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        var data = new Byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(2)] = curveSelection;
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(3), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // The flag is true only when the reply byte equals ConstantTable.Get(0).
        SetEnabled(message.Data[ConstantTable.Get(2)] == ConstantTable.Get(0));
    }

    protected void HandleCurveReadResponse(CommunicationMessage message)
    {
        AddCurveRow(message.Data[ConstantTable.Get(2)]);
    }

    protected void AddCurveRow(Byte curveSelection)
    {
        // The row is built like the write buffer: the same length constant and the same index for
        // the curve value.
        var row = new object[ConstantTable.Get(0)];
        row[ConstantTable.Get(2)] = curveSelection;
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(row);
    }
}
