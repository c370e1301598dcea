/*
 * Reads and writes a node's override flag, kept as a one-column boolean table. ReadOverride and
 * UpdateOverride each clear that table and queue either a memory-bank read or a command write for
 * the node. The read's reply reaches OnOverrideRead, which turns it into a single row.
 */
using CommLayer;
using NetworkLayout;
using System.Data;
using CommLayerInterface;
using Utility;

internal class DynadimOverrideFeature : DynadimSceneFeature
{
    internal DynadimOverrideFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dynadimOverride = new DataTable(FeatureSet.Dynadim.Override);

        dynadimOverride.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));

        FeatureData.Add(FeatureSet.DynadimLed.Override, dynadimOverride);
    }

    internal void ReadOverride(NetworkNode node)
    {
        // Clearing before queuing leaves the table empty until OnOverrideRead adds a row for the
        // reply.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueAction(() => ReadOverrideBank(node),
                    FeatureSet.Dynadim.Override,
                    ReadWriteStatus.Read,
                    node);
    }

    internal virtual void UpdateOverride(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueAction(() => WriteOverrideCommand(overrideEnabled, node),
                    FeatureSet.Dynadim.Override,
                    ReadWriteStatus.Write, 
                    node);
    }

    protected virtual void OnOverrideRead(CommunicationMessage message)
    {

        // Only a second data byte of exactly 1 counts as enabled; 0 or any other value reads as
        // disabled.
        bool overrideEnabled = message.Data[1] == 1;

        AddOverrideRow(overrideEnabled);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
        => ReadMemoryBank(0x63, 0x1F, 0x00, OnOverrideRead, node);

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
        => WriteCommandEntry(0x64, 109, new byte[] { (byte)(overrideEnabled ? (byte)(1) : (byte)0)  }, node, true);

    protected void AddOverrideRow(bool overrideEnabled)
    {
       
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
}
