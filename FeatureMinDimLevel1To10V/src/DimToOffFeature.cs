/*
 * Adds a second table to the curve-selection feature that holds a dim-to-off flag and fade-on and
 * fade-off bytes, stored in FeatureData beside the inherited table. Reads and writes are queued
 * per node in the same way as the base class. Each uses the same memory bank at its own offset,
 * and a read response becomes one table row.
 */
using System;
using System.Collections.Concurrent;
   using CommLayer;
using CommLayerInterface;
using System.Data;
using NetworkLayout;
using Utility;

internal class DimToOffFeature : CurveSelectionFeature
{
    #region Constructors (1)

    public DimToOffFeature(ICommunicationManager commManager)
       : base(commManager)
    {
        var dimToOffVoltValues = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

        // The column order is significant because AddDimToOffRow fills its row array by position.
        dimToOffVoltValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffVoltValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffVoltValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffVoltValues);
    }

    #endregion Constructors

    #region Methods (5)

    internal void QueueDimToOffRead(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOffBank(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantLookup.oe(4), node);
    }

    internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOffBank(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantLookup.oe(3), node);
    }

    protected void ReadDimToOffBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(13), (byte)ConstantLookup.oe(5), AddDimToOffRow, node);
    }

    protected void WriteDimToOffBank(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank((UInt16)ConstantLookup.oe(11), node);
        // The caller's array is written unchanged and is not length-checked, so its bytes must be
        // in the same positions that AddDimToOffRow reads back.
        this.WriteMemoryBank((UInt16)ConstantLookup.oe(11), (byte)ConstantLookup.oe(13), values, node);
        this.LockMemoryBank((UInt16)ConstantLookup.oe(11), node);
    }

    protected void AddDimToOffRow(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        // The array length must not exceed the table's three columns, or rows.Add throws.
        var rowValues = new object[ConstantLookup.oe(5)];
        // The flag byte is turned into a bool by comparing it with the lookup value, as in
        // HandleEnabledResponse, and the two fade bytes are copied raw.
        rowValues[ConstantLookup.oe(2)] = message.Data[ConstantLookup.oe(2)] == ConstantLookup.oe(0);
        rowValues[ConstantLookup.oe(0)] = message.Data[ConstantLookup.oe(0)];
        rowValues[ConstantLookup.oe(4)] = message.Data[ConstantLookup.oe(4)];
        rows.Add(rowValues);
    }

    #endregion Methods
}
