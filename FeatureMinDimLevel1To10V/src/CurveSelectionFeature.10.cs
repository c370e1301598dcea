using System;
using System.Data;
using System.Linq;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// CurveSelectionFeature inherited from EnabledMinDimLevelFeature
/// </summary>
internal class CurveSelectionFeature : EnabledMinDimLevelFeature
{
    /// <summary>
    /// Constructor to CurveSelectionFeature class
    /// Initializes the curve selection feature data
    /// </summary>
    /// <param name="commManager"></param>
    public CurveSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // One table per feature, keyed by the feature name, with a single byte column for the
        // curve selection read back.
        DataTable curveSelectionFeatureData = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        curveSelectionFeatureData.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveSelectionFeatureData);
    }

    /// <summary>
    /// Queues reading the curve selection of the node.
    /// </summary>
    /// <param name="node">node.</param>
    internal void ProcessReadCurveSelection(NetworkLayout.NetworkNode node)
    {
        // Emptying the table before queueing keeps rows from an earlier node or request out of
        // what this read reports.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelection(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues writing the curve selection of the node.
    /// </summary>
    /// <param name="curveSelection">curveSelection.</param>
    /// <param name="node">node.</param>
    internal void ProcessWriteCurveSelection(byte curveSelection, NetworkLayout.NetworkNode node)
    {
        // A write also empties the table, so no stale curve selection is shown while the write is
        // pending.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelection(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reads the enabled state from the memory bank.
    /// </summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadEnabledStateBank(NetworkNode node)
    {
        // Reads one byte from the same bank that holds the curve selection, at a different offset.
        ReadMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(14), (byte)1, OnEnabledStateRead, node);
    }

    /// <summary>
    /// Writes the enabled state to the memory bank.
    /// </summary>
    /// <param name="enabled">enabled.</param>
    /// <param name="node">Network Node.</param>
    protected override void WriteEnabledStateBank(Boolean enabled, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after, so both calls must stay
        // around the write in this order.
        UnlockMemoryBank((UInt16)ConfigValues.oe(10), node);
        WriteMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(14), new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((UInt16)ConfigValues.oe(10), node);
    }

    /// <summary>
    /// Reads the curve selection from the memory bank.
    /// </summary>
    /// <param name="node">Network Node.</param>
    protected void ReadCurveSelection(NetworkNode node)
    {
        // One byte at this offset holds the curve selection, and the reply goes to
        // HandleCurveSelectionMessage.
        ReadMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(3), (byte)1, HandleCurveSelectionMessage, node);
    }

    /// <summary>
    /// Writes the curve selection to the memory bank.
    /// </summary>
    /// <param name="curveSelection">curveSelection.</param>
    /// <param name="node">Network Node.</param>
    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        // Same unlock, write, lock sequence as the enabled state; dropping the lock leaves the
        // bank open after the write.
        UnlockMemoryBank((UInt16)ConfigValues.oe(10), node);
        WriteMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(3), new byte[] { curveSelection }, node);
        LockMemoryBank((UInt16)ConfigValues.oe(10), node);
    }

    /// <summary>
    /// Handles the enabled state read from the node.
    /// </summary>
    /// <param name="message">CommunicationMessage.</param>
    protected override void OnEnabledStateRead(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled; 0, 2 or any other value reads as disabled.
        fe(message.Data[0] == 1);
    }

    /// <summary>
    /// Handles the curve selection read from the node.
    /// </summary>
    /// <param name="message">CommunicationMessage.</param>
    protected void HandleCurveSelectionMessage(CommunicationMessage message)
    {
        // Only the first byte of the reply is used, so an empty Data array throws here.
        StoreCurveSelectionRow(message.Data[0]);
    }

    /// <summary>
    /// Stores the curve selection in the feature data.
    /// </summary>
    /// <param name="curveSelection">curveSelection.</param>
    protected void StoreCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;
        // Each reply appends a row, so repeated reads without a Clear give several rows.
        rows.Add(new object[] { curveSelection });
    }
}
