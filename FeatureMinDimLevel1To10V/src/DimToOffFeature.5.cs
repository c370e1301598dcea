/*
 * Adds a three-column table for the dim-to-off flag and the fade-on and fade-off times, alongside
 * the inherited curve-selection table. It reads and writes them as one block from the shared
 * memory bank at its own offset. Reload and write requests clear the table and queue the bank
 * operation; only a completed read fills a row.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

#region Declarations

/// <summary>
/// Object representation of the dim-to-off feature. Holds its data definition and its read and write operations.
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
    #region Constructors/Destructors

    public DimToOffFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Column order matters: the store method fills the row by position, with the flag first,
        // then fade on, then fade off.
        var table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

        //data column to be used to hold read/written information
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof (bool));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof (byte));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof (byte));

        //add the data table to the feature description
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, table);
    }

    #endregion

    #region Methods

    internal void ReloadDimToOff(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => this.ReadDimToOffBank(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantLookup.qd(13), node);
    }

    internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => this.WriteDimToOffBank(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }

    protected void StoreDimToOffRows(CommunicationMessage message)
    {
        var row = new object[ConstantLookup.qd(14)];
        // The flag is true only when its byte equals the lookup constant; the two fade bytes are
        // copied unchanged.
        row[ConstantLookup.qd(9)] = message.Data[ConstantLookup.qd(9)] == ConstantLookup.qd(7);
        row[ConstantLookup.qd(7)] = message.Data[ConstantLookup.qd(7)];
        row[ConstantLookup.qd(13)] = message.Data[ConstantLookup.qd(13)];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(row);
    }

    protected void ReadDimToOffBank(NetworkNode node)
    {
        // The read length matches the row length built in the store method, so each returned byte
        // maps to one column.
        ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(8), (byte)ConstantLookup.qd(14), StoreDimToOffRows, node);
    }

    protected void WriteDimToOffBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        // The caller's array is written as given between unlock and lock, so it must follow the
        // same byte layout the read callback decodes.
        WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(8), values, node);
        LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    #endregion
}

#endregion
