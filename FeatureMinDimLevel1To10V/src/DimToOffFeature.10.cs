using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// DimToOffFeature inherited from CurveSelectionFeature
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
    /// <summary>
    /// Initializes a new instance of the DimToOffFeature class.
    /// </summary>
    /// <param name="commManager">commManager.</param>
    public DimToOffFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // One row holds all three values read in one block: the enabled flag, then the fade on
        // time and the fade off time.
        DataTable featureData = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        featureData.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        featureData.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        featureData.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, featureData);
    }

    /// <summary>
    /// Queues reading the dim to off values of the node.
    /// </summary>
    /// <param name="node">Network Node.</param>
    internal void ProcessReadDimToOff(NetworkLayout.NetworkNode node)
    {
        // The table is emptied when the read is queued, not when it runs, so it stays empty until
        // the reply arrives.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOff(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues writing the dim to off values of the node.
    /// </summary>
    /// <param name="values">byte array .</param>
    /// <param name="node">node.</param>
    internal void ProcessWriteDimToOff(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The table is not refilled after a write; a later read is needed to show the written
        // values.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOff(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reads the dim to off values from the memory bank.
    /// </summary>
    /// <param name="node">node.</param>
    protected void ReadDimToOff(NetworkNode node)
    {
        // Reads three consecutive bytes starting at this offset, in the same order as the table
        // columns.
        ReadMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(12), (byte)3, StoreDimToOffRow, node);
    }

    /// <summary>
    /// Writes the dim to off values to the memory bank.
    /// </summary>
    /// <param name="values">byte array.</param>
    /// <param name="node">node.</param>
    protected void WriteDimToOff(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)ConfigValues.oe(10), node);
        // The whole array is written from this offset with no length check, so it should be three
        // bytes in column order, for example {1, fadeOn, fadeOff}.
        WriteMemoryBank((UInt16)ConfigValues.oe(10), (byte)ConfigValues.oe(12), values, node);
        LockMemoryBank((UInt16)ConfigValues.oe(10), node);
    }

    /// <summary>
    /// Stores the enabled state and the fade times read from the node.
    /// </summary>
    /// <param name="message">CommunicationMessage.</param>
    protected void StoreDimToOffRow(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        // Byte 0 becomes true only when it equals 1. The reply must hold at least three bytes, or
        // indexing throws.
        rows.Add(new object[] { message.Data[0] == 1, message.Data[1], message.Data[2] });
    }
}
