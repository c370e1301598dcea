/*
 * Reads and writes one boolean override setting on a network node, keeping read results as rows in
 * a one-column feature table. Each request clears the table, then queues a read or write action
 * for the node. A queued read asks for a memory bank, and its callback turns the reply into a row.
 * A queued write sends a one-byte command entry.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal class DynadimOverrideFeature : DynadimScenesFeature
{
    internal DynadimOverrideFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.Dynadim.Override);
        base.FeatureData.Add(FeatureSet.DynadimLed.Override, table);
        table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    internal void RequestOverrideRefresh(NetworkNode node)
    {
        // Clearing first drops earlier rows, so once the callback runs the table holds only this
        // read's result.
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
        base.QueueAction(new Action(delegate {
            this.ReadOverrideBank(node);
        }), FeatureSet.Dynadim.Override, ReadWriteStatus.Read, node);
    }

    internal virtual void ApplyOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
        base.QueueAction(new Action(delegate {
            this.WriteOverrideEntry(overrideEnabled, node);
        }), FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort) 99, (byte) 0x1f, 0, new Action<CommunicationMessage>(this.OnOverrideRead), node);
    }

    protected virtual void OnOverrideRead(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled; 0, 2 or any other value gives false.
        bool overrideEnabled = message.Data[1] == 1;
        this.AddOverrideRow(overrideEnabled);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        base.FeatureData[FeatureSet.Dynadim.Override].Rows.Add(new object[] { overrideEnabled });
    }

    protected virtual void WriteOverrideEntry(bool overrideEnabled, NetworkNode node)
    {
        // True becomes byte 1 and false becomes byte 0, matching the check used when reading.
        byte[] entry = new byte[] { (byte) (overrideEnabled ? 1 : 0) };
        base.WriteCommandEntry(100, 0x6d, entry, node, false);
    }
}
