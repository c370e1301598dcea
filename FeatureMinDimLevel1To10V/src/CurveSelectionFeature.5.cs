/*
 * Keeps a one-column byte table holding a node's curve selection, read from and written to the
 * same memory bank that also holds the enabled flag at another offset. Reload and write requests
 * clear the table and queue a bank operation for the node. A completed read adds one row through
 * its callback, while a write adds none, so the table stays empty until the next reload.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CurveSelectionFeature : EnabledMinDimLevelFeature
{
    #region Constructors/Destructors

    public CurveSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its single column share the curve-selection name, and the table is
        // registered under that same key, which the reload, write and store methods use to find
        // it.
        var table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

        //data column to be used to hold read/written information
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, table);
    }

    #endregion

    #region Methods

    internal void ReloadCurveSelection(NetworkNode node)
    {
        // Clearing first means stale values never outlive a new request; a row returns only when
        // the read callback runs.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => this.ReadCurveSelectionBank(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantLookup.qd(13), node);
    }

    internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => this.WriteCurveSelectionBank(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        // Reads the same bank address as the curve selection but at the enabled-flag offset,
        // handing the reply to the enabled callback.
        ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(12), (byte)ConstantLookup.qd(7), OnEnabledBankRead, node);
    }

    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        var data = new byte[ConstantLookup.qd(7)];
        data[ConstantLookup.qd(9)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(12), data, node);
        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    protected void ReadCurveSelectionBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(10), (byte)ConstantLookup.qd(7), ApplyCurveSelectionMessage, node);
    }

    protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        var data = new byte[ConstantLookup.qd(7)];
        data[ConstantLookup.qd(9)] = curveSelection;
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(10), data, node);
        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    protected override void OnEnabledBankRead(CommunicationMessage message)
    {
        // Only the comparison of the returned byte with the lookup constant is passed on, so any
        // other byte value counts as false.
        gk(message.Data[ConstantLookup.qd(9)] == ConstantLookup.qd(7));
    }

    protected void ApplyCurveSelectionMessage(CommunicationMessage message)
    {
        StoreCurveSelectionRow(message.Data[ConstantLookup.qd(9)]);
    }

    protected void StoreCurveSelectionRow(byte curveSelection)
    {
        // The row length must not exceed the table's column count, or Rows.Add throws.
        var row = new object[ConstantLookup.qd(7)];
        row[ConstantLookup.qd(9)] = curveSelection;
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(row);
    }

    #endregion
}
