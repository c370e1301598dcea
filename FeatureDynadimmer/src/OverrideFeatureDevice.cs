/*
 * Tracks a device's override on/off state in a one-column boolean table. Reads and writes are
 * queued as deferred actions: a read fetches one byte and its response callback appends a row,
 * while a write sends an inverted one-byte command. Each queue call clears the table first.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal class OverrideFeatureDevice : DynadimFeature
{
    internal OverrideFeatureDevice(ICommunicationManager commManager)
      : base(commManager)
    {
        DataTable dataTable = new DataTable(Utility.FeatureSet.Dynadim.Override);
        dataTable.Columns.Add(Utility.FeatureSet.Dynadim.Override, typeof(bool));
        this.FeatureData.Add(Utility.FeatureSet.DynadimLed.Override, dataTable);
    }

    internal void QueueOverrideRead(NetworkNode node)
    {
        // Clearing before queuing leaves only the row that this read's response adds.
        this.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
        this.QueueAction((Action) (() => this.ReadOverrideBank(node)), Utility.FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
    }

    internal virtual void WriteOverride(bool overrideEnabled, NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
        this.QueueAction((Action) (() => this.WriteOverrideCommand(overrideEnabled, node)), Utility.FeatureSet.Dynadim.Override, ReadWriteStatus.ReadUpdateWrite, node);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        this.ReadMemoryBank(99, 31, 1, new Action<CommunicationMessage>(this.OnOverrideReadResponse), node);
    }

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        // Override is encoded inverted: enabled is sent as 0, disabled as 1.
        byte[] dataValues = new byte[1]
        {
            (byte) (overrideEnabled ? 0 : 1)
        };
        this.WriteCommandEntry(100, 109, dataValues, node, true);
    }

    protected virtual void OnOverrideReadResponse(CommunicationMessage message)
    {
        // Mirrors the write encoding: a stored 0 means enabled, and any other value means
        // disabled.
        int num = message.Data[0] == 0 ? 1 : 0;
        this.AddOverrideRow(num != 0);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        DataRowCollection rows = this.FeatureData[Utility.FeatureSet.Dynadim.Override].Rows;
        object[] objArray = new object[1] { overrideEnabled };
        rows.Add(objArray);
    }
}
