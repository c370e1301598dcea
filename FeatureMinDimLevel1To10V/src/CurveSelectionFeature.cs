/*
 * Keeps a one-column byte table for the curve-selection value in the inherited FeatureData and
 * reads or writes that value in a node's memory bank. Work is queued per node through the base
 * QueueAction. Reads pass ParseCurveSelectionMessage as the callback, which appends one row
 * through AddCurveSelectionRow. Writes sit between unlock and lock calls on the same bank. The
 * enabled-flag overrides use that bank at another offset and turn the response byte into a bool.
 */
using System;
using System.Collections.Concurrent;
  using CommLayer;
using CommLayerInterface;
using System.Data;
using NetworkLayout;
using Utility;


internal class CurveSelectionFeature : EnableFeatureController
{
    #region Constructors (1)

    public CurveSelectionFeature(ICommunicationManager commManager)
       : base(commManager)
    {
        // The table name, its single column name and the FeatureData key are all the same key,
        // which the queue methods and AddCurveSelectionRow use to find this table.
        var curveSelection = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

        curveSelection.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveSelection);
    }

    #endregion Constructors

    #region Methods (9)

    internal void QueueCurveSelectionRead(NetworkNode node)
    {
        // The table is cleared before the action is queued, so rows from an earlier request are
        // gone before the new response adds its row.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        // Read and write queue calls pass different ReadWriteStatus values from the lookup, so
        // keep each value with its matching action.
        QueueAction(() => ReadCurveSelectionBank(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantLookup.oe(4), node);
    }

    internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelectionBank(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantLookup.oe(3), node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(15),
                               (byte)ConstantLookup.oe(0), HandleEnabledResponse, node);
    }

      protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, and the write must stay
        // between these two calls.
        this.UnlockMemoryBank((UInt16)ConstantLookup.oe(11), node);

        // The buffer length and slot come from the same lookups that AddCurveSelectionRow uses for
        // its row array.
        var data = new byte[ConstantLookup.oe(0)];
        data[ConstantLookup.oe(2)] = Conversion.ToByte(enabled);
        this.WriteMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(15), data, node);

        this.LockMemoryBank((UInt16)ConstantLookup.oe(11), node);
    }

     protected void ReadCurveSelectionBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(3),
                               (byte)ConstantLookup.oe(0), ParseCurveSelectionMessage, node);
    }

     protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node)
    {
        this.UnlockMemoryBank((UInt16)ConstantLookup.oe(11), node);

        var data = new byte[ConstantLookup.oe(0)];
        data[ConstantLookup.oe(2)] = curveSelection;
        this.WriteMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(3), data, node);

        this.LockMemoryBank((UInt16)ConstantLookup.oe(11), node);
    }

    protected override void HandleEnabledResponse(CommunicationMessage message)
    {
        // The flag is true only when the response byte equals the lookup value, and any other byte
        // gives false.
        AddEnabledRow(message.Data[ConstantLookup.oe(2)] == ConstantLookup.oe(0));
    }

      protected void ParseCurveSelectionMessage(CommunicationMessage message)
    {
        AddCurveSelectionRow(message.Data[ConstantLookup.oe(2)]);
    }

      protected void AddCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;
        // The array length must not exceed the table's single column, or DataRowCollection.Add
        // throws.
        var rowValues = new object[ConstantLookup.oe(0)];
        rowValues[ConstantLookup.oe(2)] = curveSelection;
        rows.Add(rowValues);
    }
    #endregion Methods
}
