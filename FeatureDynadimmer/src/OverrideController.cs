/*
 * Keeps a one-column boolean table holding a node's override state, and reads or writes that state
 * on the node through the base class. RefreshOverride queues a memory-bank read whose callback
 * turns one reply byte into a bool and appends a row. SetOverride queues a command write instead.
 * Both clear the table before queueing.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

internal class OverrideController : DynadimSceneFeature
{
    /// <summary>
    /// The table is built once and registered in FeatureData, where the other methods look it up by
    /// key.
    /// </summary>
    internal OverrideController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.Dynadim.Override);
        table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, table);
    }

    internal void RefreshOverride(NetworkNode node)
    {
        // Clearing first keeps stale state out while the read is pending; the callback adds the
        // fresh row.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => ReadOverrideBank(node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantResolver.vc(2), node);
    }

    internal virtual void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        // Writing adds no row, so the table stays empty until a later refresh reads the state
        // back.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideCommand(overrideEnabled, node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantResolver.vc(3), node);
    }

    protected virtual void OnOverrideRead(CommunicationMessage message)
    {
        // Only a reply byte equal to the compared value counts as enabled; any other byte reads as
        // disabled.
        bool overrideEnabled = message.Data[ConstantResolver.vc(1)] == ConstantResolver.vc(1);

        AddOverrideRow(overrideEnabled);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        // OnOverrideRead is the callback that receives this read's reply.
        ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(31), (byte)ConstantResolver.vc(0), OnOverrideRead, node);
    }

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantResolver.vc(0)];
        data[ConstantResolver.vc(1)] = (byte)(overrideEnabled ? ConstantResolver.vc(1) : ConstantResolver.vc(0));

        WriteCommandEntry((ushort)ConstantResolver.vc(100), (byte)ConstantResolver.vc(109), data, node, ConstantResolver.vc(0) != 0);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        object[] row = new object[ConstantResolver.vc(0)];
        // Rows are appended rather than replaced, so the earlier clears keep one row per read.
        row[ConstantResolver.vc(1)] = overrideEnabled;
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(row);
    }
}
