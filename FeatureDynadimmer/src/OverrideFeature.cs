/*
 * Reads and writes a node's dynadimmer override flag through queued communication actions, keeping
 * read results in a one-column boolean table. A read queues a memory-bank request whose completion
 * callback decodes the flag and appends one row. A write queues a six-byte command entry. Both
 * request methods clear the override table right after queueing.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

class OverrideFeature : DynadimmerFeature2
{
    internal OverrideFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable dt = new DataTable(FeatureSet.Dynadim.Override);

        // Display dynadimmer override status array
        FeatureData.Add(FeatureSet.DynadimLed.Override, dt);
        dt.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    internal void RequestOverrideRead(NetworkNode node)
    {
        QueueAction(() => ReadOverrideBank(node), FeatureSet.Dynadim.Override, ReadWriteStatus.Get, node);
        FeatureData[FeatureSet.Dynadim.Override].Clear();
    }

    internal virtual void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        QueueAction(() => WriteOverrideEntry(overrideEnabled, node), FeatureSet.Dynadim.Override, ReadWriteStatus.Set, node);
        FeatureData[FeatureSet.Dynadim.Override].Clear();
    }

    protected virtual void OnOverrideReadComplete(CommunicationMessage message)
    {
        // Only 0x01 in the second data byte counts as enabled; any other value, zero included,
        // reads as disabled.
        bool overrideEnabled = (message.Data[0x01] == 0x01 ? true : false);
        AppendOverrideRow(overrideEnabled);
    }
    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(0x5E, 0x1E, 0x00, OnOverrideReadComplete, node);
    }

    protected virtual void WriteOverrideEntry(bool overrideEnabled, NetworkNode node)
    {
        // The first byte carries the flag as 1 or 0 and the other five are fixed, so enabling
        // sends 01 01 00 00 00 00.
        byte[] data = new byte[] { (overrideEnabled ? (byte)0x01 : (byte)0x00), 0x01, 0x00, 0x00, 0x00, 0x00 };

        WriteCommandEntry(
            0x5F,
            0x68,
            data,
            node,
            false);
    }

    protected void AppendOverrideRow(bool overrideEnabled)
    {
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
}
