/*
 * Reads and writes a curve-selection byte and an enabled flag in memory bank 11 of a network node,
 * and keeps the curve-selection value read back in a one-column byte table under the
 * CurveSelection key of FeatureData. The Queue methods first empty that table, then pass a
 * deferred read or write to QueueAction. A completed read reaches StoreCurveSelectionResponse,
 * which appends the first data byte as a row. Every write here unlocks bank 11, writes, then locks
 * it again, in that order.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class CurveSelectionFeature : DimmingFeatureController
{
    public CurveSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its single column share the CurveSelection name, so later lookups and row
        // adds use one key.
        DataTable curveSelection = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
        curveSelection.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, curveSelection);
    }
    #region LifetimePLCEndpoint derivable members

    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(11, 24, 1, OnEnabledRead, node);
    }

    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(11, node);
        WriteMemoryBank(11, 24,  new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank(11, node);
    }

    protected override void OnEnabledRead(CommunicationMessage message)
    {
        // Only a byte equal to 1 counts as true; 0 or 2 both give false.
        fe(message.Data[0] == 1);
    }

    #endregion

    internal void QueueCurveSelectionRead(NetworkNode node)
    {
        // Emptying the table before queuing means that once the read completes it holds just one
        // row, rather than stale values next to the new one.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelection(node),
                    MinDimLevelOneToTenVolt.CurveSelection,
                    ReadWriteStatus.Reading, node);
    }

    internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelection(curveSelection, node),
                    MinDimLevelOneToTenVolt.CurveSelection,
                    ReadWriteStatus.Writing, node);
    }

    protected void ReadCurveSelection(NetworkNode node)
    {
        // Uses offset 19 of the same bank that holds the enabled flag at 24.
        ReadMemoryBank(11, 19, 1, StoreCurveSelectionResponse, node);
    }

    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank(11, node);
        WriteMemoryBank(11, 19, new byte[] { curveSelection }, node);
        LockMemoryBank(11, node);
    }

    protected void StoreCurveSelectionResponse(CommunicationMessage message)
    {
        // Only the first data byte is stored; any further bytes are ignored.
        AddCurveSelectionRow(message.Data[0]);
    }

    protected void AddCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows =
            FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows;
        rows.Add(curveSelection);
    }
}
