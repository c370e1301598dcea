/*
 * Queues reads and writes of a single int value for one network node and keeps the results in a
 * one-column table registered under BriretecMinValue. Derived classes supply the node read, the
 * node write and the message processing, and call AddValueRow to store a value. Each queue call
 * clears the table first, so rows from an earlier request are gone before the new action is
 * queued.
 */
using System;
using System.Data;

using CommLayerInterface;

using FeatureGenerics;
using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

/// <summary>
/// Holds one int table keyed by BriretecMinValue, which the handler reads through GetData.
/// </summary>
internal abstract class MemoryBankAccessBase
    : FeatureScript
{
    #region Constructor
    protected MemoryBankAccessBase(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable featureData = new DataTable(FeatureSet.BriretecMin.FeatureId);
        FeatureData.Add(FeatureSet.BriretecMin.BriretecMinValue, featureData);
        // HandleFeatureDataReceived in the handler casts row 0 of this column to int, so a
        // finished read must leave at least one row.
        featureData.Columns.Add(FeatureSet.BriretecMin.BriretecMinValue, typeof(int));
    }
    #endregion

    #region Read Functions

    internal void QueueNodeRead(NetworkNode node)
    {
        FeatureData[FeatureSet.BriretecMin.BriretecMinValue].Clear();
        QueueAction(() =>
        {
            ReadBriretecMin_Internal(node);
        }, FeatureSet.BriretecMin.BriretecMinValue, ReadWriteStatus.Read, node);
    }

    protected abstract void ReadBriretecMin_Internal(NetworkNode node);

    #endregion

    #region Write Functions
    internal void QueueNodeWrite(int value, NetworkNode node)
    {
        // Values outside 0 to 255 are rejected before the table is cleared or anything is
        // queued.
        if (!(value >= 0 && value <= 255))
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof (value),
                "ADDRESS_45056_MIN"));
        }

        FeatureData[FeatureSet.BriretecMin.BriretecMinValue].Clear();
        QueueAction(() =>
        {
            OnWriteNode(value, node);
        }, FeatureSet.BriretecMin.BriretecMinValue, ReadWriteStatus.Write, node);
    }
    protected abstract void OnWriteNode(int value, NetworkNode node);
    /// <summary>
    /// Each call appends another row to the cleared table, but the handler reads only row 0, so the
    /// first value added after a clear is the one it sees.
    /// </summary>
    protected void AddValueRow(int value)
    {
        FeatureData[FeatureSet.BriretecMin.BriretecMinValue].Rows.Add(value);
    }
    #endregion

    #region Event Functions
    protected abstract void ProcessMessage(CommunicationMessage message);
    #endregion
}
