/*
 * Reads and writes a node's on/off flag for this feature, stored as one byte at 0x1E of memory
 * bank 0x1A. The latest value is kept as a bool row in a table the constructor creates. Each
 * public call clears that table and queues the internal read or write, and only a read adds a row
 * back, through SerializeEnabled.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Action = System.Action;
using BitArray = System.Collections.BitArray;
using DataRowCollection = System.Data.DataRowCollection;
using System;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

internal class FenraraIndoorFeature : ResistanceSettingsController
{
    internal FenraraIndoorFeature(ICommunicationManager commManager) : base(commManager)
    {
        var enableFenraraTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        enableFenraraTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        
        // The table is stored under the Enabled key, which the other methods use to clear it and
        // to add rows.
        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Enabled, enableFenraraTable);
    }

    internal void RefreshEnabled(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        

        QueueAction(() => ReadEnabledInternal(node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Reading, node);
    }

    internal void UpdateEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        

        QueueAction(() => WriteEnabledInternal(enabled, node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Writing, node);
    }

    private void ReadEnabledInternal(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x1E, 0x01, SerializeEnabled, node);
    }

    private void WriteEnabledInternal(bool enabled, NetworkNode node)
    {
        var data = new byte[] {
        (byte)(enabled ? 0x01:0x00),
    };
        // Same unlock, write, lock order as the other writes to bank 0x1A.
        UnlockMemoryBank(0x1A,  node);
        WriteMemoryBank(0x1A, 0x1E, data, node);
        LockMemoryBank(0x1A,  node);
    }

    // MemoryMap Functions

    private void SerializeEnabled(CommunicationMessage message)
    {
        // Only a byte of exactly 0x01 counts as enabled; 0x00, 0x02 or any other value reads as
        // false.
        var enabled = message.Data[0]==0x01;
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }
}
