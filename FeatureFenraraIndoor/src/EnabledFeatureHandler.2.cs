/*
 * Keeps an on/off flag from a device memory bank in a one-column Enabled table, alongside the
 * Resistance table that the base constructor registers. Reading and writing each clear the table
 * first, then queue work on the communication manager for the given node. The queued read's
 * response callback appends one bool row. Writes unlock the bank, write one byte and lock it
 * again, and only the read callback adds rows here.
 */
using System;
using System.Data;
using Utility.FeatureSet;

internal class EnabledFeatureHandler : ResistanceFeatureHandler
{
    internal EnabledFeatureHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        var enabledTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Enabled, enabledTable);
        enabledTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.Enabled, typeof(bool));
    }

    internal void ResetAndReadEnabled(NetworkLayout.NetworkNode node)
    {
        // Clearing first keeps only this read's result in the table instead of stale rows.
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => this.ReadFenraraEnableStatus(node), Utility.FeatureSet.FenraraIndoor.Enabled, (CommLayerInterface.ReadWriteStatus)MemoryAddressMap.tb(3), node);
    }

    internal void WriteEnabledValue(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => this.WriteFenraraEnableStatus(enabled, node), Utility.FeatureSet.FenraraIndoor.Enabled, (CommLayerInterface.ReadWriteStatus)MemoryAddressMap.tb(1), node);
    }

    private void ReadFenraraEnableStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(33), (byte)MemoryAddressMap.tb(0), new Action<CommLayerInterface.CommunicationMessage>(OnMemoryBankRead), node);
    }

    private void WriteFenraraEnableStatus(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The write stores a single byte, and enabled maps to the same constant the read compares
        // against, so a written flag reads back with the same meaning.
        var value = new byte[] { (byte)(enabled ? MemoryAddressMap.tb(0) : MemoryAddressMap.tb(2)) };

        // unlock
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);

        // write
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(33), value, node);

        // lock
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }

    /// <summary>
    /// Receives the read values and adds it to the table.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void OnMemoryBankRead(CommLayerInterface.CommunicationMessage message)
    {
        // Only that exact byte value counts as enabled; any other value reads as disabled.
        bool enabled = message.Data[MemoryAddressMap.tb(2)] == MemoryAddressMap.tb(0);

        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }
}
