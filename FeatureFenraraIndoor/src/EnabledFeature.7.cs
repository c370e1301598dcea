using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Adds the on/off status of the feature on top of the resistance handling, in its own table.
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
        var table = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        // The single column is named by the feature key itself and holds one bool per read.
        table.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, table);
    }

    /// <summary>
    /// Method used to queue read operation for functional status.
    /// </summary>
    /// <param name="node">Node on which status read operation is to be performed.</param>
    internal void RequestEnabledRead(NetworkNode node)
    {
        // Cleared so a row only reflects the most recent read; a write also clears it and adds no
        // row.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => ExecuteGetStatus(node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Method used to queue write operation for functional status.
    /// </summary>
    /// <param name="enabled">Functional status of FENRARA Indoor feature.</param>
    /// <param name="node">Node on which status write operation is to be performed.</param>
    internal void RequestEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => ExecuteSetStatus(enabled, node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Initiates a read operation for functional status.
    /// </summary>
    /// <param name="node">Node on which status read operation is to be performed.</param>
    private void ExecuteGetStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.FunctionalStatus, (byte)ReadLength.OneByte, StatusReadCallback, node);
    }

    /// <summary>
    /// Writes the specified functional status value to the memory bank.
    /// </summary>
    /// <param name="enabled">Functional status on FENRARA Indoor feature.</param>
    /// <param name="node">Node on which status write operation is to be performed.</param>
    private void ExecuteSetStatus(bool enabled, NetworkNode node)
    {
        // The status is one byte: 1 for enabled, 0 for disabled.
        var enableInBytes = new byte[1] { enabled ? (byte)0x1 : (byte)0x0 };
        // Unlock and lock wrap the write so the config bank is left locked afterwards.
        UnlockMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, node);
        WriteMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.FunctionalStatus, enableInBytes, node);
        LockMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, node);
    }

    /// <summary>
    /// Functional status will be updated to table when response message is received.
    /// </summary>
    /// <param name="message">Response message.</param>
    private void StatusReadCallback(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Only the exact value 1 counts as enabled; any other byte reads as disabled.
        var enabled = data[0] == 0x1;
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }
}
