/*
 * Reads and writes a network node's override flag through queued communication actions, and keeps
 * the decoded result as rows in a one-column boolean DataTable held in FeatureData. Each read or
 * write request first clears that table and then queues the bank read or command write for the
 * node. A read response is decoded into a flag and added as a row.
 */
using System;
using System.Data;
using CommLayer;

using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OverrideController : DynadimFeature
{
    internal OverrideController(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is named after the override feature and has a single bool column, so each
        // decoded result becomes one row.
        DataTable OverrideBlock = new DataTable(FeatureSet.Dynadim.Override.ToString());

        OverrideBlock.Columns.Add(FeatureSet.Dynadim.Override.ToString(), typeof(bool));

        this.FeatureData.Add(FeatureSet.DynadimLed.Override.ToString(), OverrideBlock);

        return;
    }

    internal void ReadOverrideState(NetworkNode node)
    {
        // read the Dynadimmer override value.

        FeatureData[FeatureSet.Dynadim.Override.ToString()].Clear();

        // Clearing before queuing keeps a stale value out of the table while the read waits; the
        // delegate defers the bank read until the queue runs it.
        QueueAction(delegate { ReadOverrideBank(node); },
            FeatureSet.Dynadim.Override.ToString(),
            ReadWriteStatus.Read, node);

        return;
    }

    internal virtual void WriteOverrideState(bool overrideEnabled, NetworkNode node)
    {
        // Enable/disable Dynadimmer override

        FeatureData[FeatureSet.Dynadim.Override.ToString()].Clear();

        // A write also clears the stored data, so the next read starts from an empty table.
        QueueAction(delegate { WriteOverrideCommand(overrideEnabled, node); },
                FeatureSet.Dynadim.Override.ToString(),
                ReadWriteStatus.Write, node);

        return;

    }

    /// <summary>
    /// The flag is true only when the selected byte equals vc(1); any other byte value decodes as
    /// false.
    /// </summary>
    protected virtual void HandleReadResponse(CommunicationMessage message)
    {
        // Get Dynadimmer override value

        bool enabled = message.Data[NumericConstants.vc(1)] == NumericConstants.vc(1);

        AddOverrideRecord(enabled);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        // HandleReadResponse is passed as the callback, so decoding happens when the response
        // message arrives, not inside this method.
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(31), (byte)NumericConstants.vc(0),
            new System.Action<CommLayerInterface.CommunicationMessage>(HandleReadResponse), node);

        return;
    }

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        byte[] destination = new byte[NumericConstants.vc(0)];
        // Enabled is encoded as vc(1) and disabled as vc(0), matching the comparison
        // HandleReadResponse uses when decoding a read.
        destination[NumericConstants.vc(1)] = (byte)(overrideEnabled ? NumericConstants.vc(1) : NumericConstants.vc(0));

        WriteCommandEntry((ushort)NumericConstants.vc(100), (byte)NumericConstants.vc(109), destination, node, NumericConstants.vc(0) != 0);

        return;
    }

    #region Decode

    protected void AddOverrideRecord(bool overrideEnabled)
    {
        DataRowCollection rows = FeatureData[FeatureSet.Dynadim.Override.ToString()].Rows;
        object[] values = new object[NumericConstants.vc(0)];
        // Row values are matched to the table's columns by position, so the flag goes to the
        // column at index vc(1).
        values[NumericConstants.vc(1)] = overrideEnabled;
        rows.Add(values);

        return;
    }

    #endregion
}
