/*
 * Keeps a node's override state in a one-column boolean table and fills it by queuing device reads
 * and writes through the base feature's action queue. A refresh or an update first empties the
 * table and then queues a memory-bank read or a command write. When a read completes, its response
 * is parsed and one row is added.
 */
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DynadimOverrideHandler : DynadimFeature {
    /// <summary>
    ///     Injection Constructor
    /// </summary>
    /// <param name="commManager">Instance of Communication Manager to communicate with the devices</param>
    internal DynadimOverrideHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager) {
        #region Data Table Creation

        // The table and its only column share the override key, and the table is stored under that
        // key so every method here can find it.
        var dynadimTable = new DataTable(FeatureSet.Dynadim.Override);
        dynadimTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        FeatureData.Add(FeatureSet.Dynadim.Override, dynadimTable);

        #endregion
    }
    internal void RefreshOverrideState(NetworkNode node)
    {
        // Clearing first drops the old state before the queued read adds its row.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => ReadOverrideMemory(node), FeatureSet.Dynadim.Override, ReadWriteStatus.Read, node);
    }
    internal virtual void UpdateOverrideState(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideCommand(overrideEnabled, node), FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
    }
    protected virtual void OnOverrideReadCompleted(CommunicationMessage message)
    {
        // Only the second data byte is checked: 0x01 means enabled, and any other value means
        // disabled.
        var overrideEnabled = message.Data[1] == 0x01;
        AddOverrideRow(overrideEnabled);
    }
    protected virtual void ReadOverrideMemory(NetworkNode node)
    {
        ReadMemoryBank(0x63, 0x1f, 0x00, OnOverrideReadCompleted, node);
    }
    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        // The flag is sent as a single byte, 1 for enabled or 0 for disabled.
        WriteCommandEntry(0x64, 0x6d, new byte[] {(byte) (overrideEnabled ? 1 : 0)}, node, false);
    }
    protected void AddOverrideRow(bool overrideEnabled)
    {
        var row = FeatureData[FeatureSet.Dynadim.Override].Rows;
        // The array holds one value so that it matches the table's single bool column.
        var newRow = new object[] {overrideEnabled};
        row.Add(newRow);
    }
}
