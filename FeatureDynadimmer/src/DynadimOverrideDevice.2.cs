/*
 * Keeps a node's override flag in a one-column boolean table. Reads and writes are queued as
 * actions; a read's response is parsed into a row of that table.
 */
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DynadimOverrideDevice : DynadimSceneFeature
{
    internal DynadimOverrideDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Each row of this table holds one bool override flag.
        DataTable table = new DataTable(FeatureSet.Dynadim.Override);
        table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, table);
    }

    internal void ReadOverrideState(NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        // The read runs later as a queued action, tagged with the override feature, a status value
        // and the node.
        QueueAction(() => ReadOverrideBank(node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.ug(2), node);
    }

    internal virtual void WriteOverrideState(bool overrideEnabled, NetworkNode node)
    {
        // Clearing here keeps earlier read results out of the table while the write waits in the
        // queue.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideCommand(overrideEnabled, node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.ug(3), node);
    }

    protected virtual void HandleOverrideReadResponse(CommunicationMessage message)
    {
        // The flag is true only when the chosen response byte equals the compared ConstantTable
        // value.
        bool overrideEnabled = message.Data[ConstantTable.ug(1)] == ConstantTable.ug(1);
        AddOverrideRow(overrideEnabled);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        // HandleOverrideReadResponse is the callback, so the bank's response ends up as a table
        // row.
        ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(30), (byte)ConstantTable.ug(0), HandleOverrideReadResponse, node);
    }

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        byte[] overrideEnableData = new byte[ConstantTable.ug(0)];
        overrideEnableData[ConstantTable.ug(1)] = (byte)(overrideEnabled ? ConstantTable.ug(1) : ConstantTable.ug(0));
        WriteCommandEntry((ushort)ConstantTable.ug(97), (byte)ConstantTable.ug(106), overrideEnableData, node, ConstantTable.ug(0) != 0);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        // Rows are appended, not replaced, which is why both queued operations clear the table
        // first.
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
}
