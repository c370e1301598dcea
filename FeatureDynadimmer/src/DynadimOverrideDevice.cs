/*
 * Keeps a node's override flag in a one-column boolean table, filled by queued reads and changed
 * by queued writes through the base feature. Refreshing or setting first empties the table; a
 * finished read comes back through HandleOverrideRead, which adds one row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

internal class DynadimOverrideDevice : DynadimFeature
{
    internal DynadimOverrideDevice(ICommunicationManager commManager) : base(commManager)
    {
        // The table is registered before its column is added; both steps touch the same object, so
        // the registered table gets the column.
        DataTable dynadimTable = new DataTable(FeatureSet.Dynadim.Override);
        base.FeatureData.Add(FeatureSet.DynadimLed.Override, dynadimTable);
        dynadimTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    internal void RefreshOverride(NetworkNode node)
    {
        // Emptied now, yet filled only when the queued read calls back, so readers see no row
        // until then.
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => ReadOverrideBank(node), FeatureSet.Dynadim.Override, ReadWriteStatus.Read, node);
    }

    internal virtual void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        // The write path adds no row, so the table stays empty until the next refresh.
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideEntry(overrideEnabled, node), FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
    }

    protected virtual void HandleOverrideRead(CommunicationMessage message)
    {
        // Any byte other than the flag constant reads as false.
        bool overrideEnabled = message.Data[ConstantProvider.vc(1)] == ConstantProvider.vc(1);
        AddOverrideRow(overrideEnabled);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        // The handler is passed as a callback and runs once the bank data arrives.
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(31), (byte)ConstantProvider.vc(0), HandleOverrideRead, node);
    }

    protected virtual void WriteOverrideEntry(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.vc(0)];
        // The flag byte is encoded with the same constants that HandleOverrideRead compares
        // against.
        data[ConstantProvider.vc(1)] = (byte)(overrideEnabled ? ConstantProvider.vc(1) : ConstantProvider.vc(0));
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(109), data, node, ConstantProvider.vc(0) != 0);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        // Each completed read appends one row to the table's single boolean column.
        base.FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
}
