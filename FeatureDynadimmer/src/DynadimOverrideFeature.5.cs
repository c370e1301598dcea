/*
 * Keeps a one-column table of a node's Dynadim override flag and reads or writes that flag through
 * queued actions. RefreshOverride and SetOverride clear the table and then queue a read or a
 * write. The queued read passes OnOverrideRead as its callback, which decodes the reply and adds
 * one row.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DynadimOverrideFeature : DynadimmerScriptFeature
{
    internal DynadimOverrideFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Each row of this single bool column later holds one override flag.
        DataTable featureTable = new DataTable(FeatureSet.Dynadim.Override);
        featureTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, featureTable);
    }

    //--- METHOD: RefreshOverride ---
    internal void RefreshOverride(NetworkNode node)
    {
        // AddOverrideRow only appends, so stale rows would pile up without this clear.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        // The read runs only when the queue executes it, tagged as a Read for this node.
        Action queueReadCallback = delegate
        {
            //Read Dynadim override
            ReadOverride(node);
        };
        QueueAction(queueReadCallback, FeatureSet.Dynadim.Override, ReadWriteStatus.Read, node);
    }

    //--- METHOD: SetOverride ---
    internal virtual void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        // Nothing adds a row after a write, so the table stays empty until a later refresh.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        Action queueWriteCallback = delegate
        {
            //Write Dynadim override
            WriteOverride(overrideEnabled, node);
        };
        QueueAction(queueWriteCallback, FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
    }

    //--- METHOD: OnOverrideRead ---
    protected virtual void OnOverrideRead(CommunicationMessage message)
    {
        // Only the exact Enabled value counts as on; any other byte at the Enable index gives
        // false.
        bool overrideDimmerEnabled = message.Data[OverrideMessageData.Enable] == OverrideMessageData.Enabled;
        AddOverrideRow(overrideDimmerEnabled);
    }

    //--- METHOD: ReadOverride ---
    protected virtual void ReadOverride(NetworkNode node)
    {
        ReadMemoryBank(Address.DynadimAddress, MemoryBank.OverrideBank, Address.OverrideAddress, OnOverrideRead, node);
    }

    //--- METHOD: WriteOverride ---
    protected virtual void WriteOverride(bool overrideEnabled, NetworkNode node)
    {
        // The flag is sent as a single byte, either Enabled or Disabled.
        byte[] entries = new byte[1] { (byte)(overrideEnabled ? OverrideMessageData.Enabled : OverrideMessageData.Disabled) };
        WriteCommandEntry(CommandSet.DynadimOverride, CommandEntries.DynadimOverride, entries, node, true);
    }

    //--- METHOD: AddOverrideRow ---
    protected void AddOverrideRow(bool overrideEnabled)
    {
        // Passing one value fills the table's only column.
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
}
