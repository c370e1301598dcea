/*
 * Reads and writes a one-byte enabled flag on a node and keeps the read result in a one-column
 * boolean table held in FeatureData under the Enabled key. Each public call clears that table and
 * queues its work through QueueAction; the queued read delivers its reply to EndGetSettings, which
 * adds the single row. A queued write sends one byte between an unlock and a lock of the same
 * bank. Because the class derives from ResistanceFeature, one instance also carries the resistance
 * table.
 */
using System.Data;
using Utility;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Class representing the Fenrara Indoor enabled feature
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    /// <summary>
    /// Only one byte is requested, and EndGetSettings reads just the byte at MemBankLSB.
    /// </summary>
    private const byte EnabledReadSize = 1;

    #region Public Constructors

    internal EnabledFeature(ICommunicationManager commManager)
		: base(commManager)
	{
        var dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        dataTable.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, dataTable);
	}

    #endregion

    #region Public Functions

    internal void ReadEnabled(NetworkNode node)
    {
        // Clearing before queueing leaves the table empty until the queued read's reply adds a
        // row, so no stale value from an earlier read is seen.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        base.QueueAction(() => ReadEnabledBanks(node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

	/// <summary>
	/// Called to set the configuration of this feature
	/// </summary>
    /// <param name="enabled">True if the feature should be enabled, false otherwise</param>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        base.QueueAction(() => SendSetting(enabled, node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Private Functions

    private void ReadEnabledBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.EnableMemBank, EnabledReadSize,
            (message) => EndGetSettings(message), node);
    }

    private void SendSetting(bool enabled, NetworkNode node)
    {
        // For true this gives {1} and for false {0}, matching what EndGetSettings treats as
        // enabled.
        byte[] data = new byte[] { (byte)((enabled ? 1 : 0) == 1 ? 1 : 0) };

        UnlockMemoryBank((ushort)InventoryCommand.MemInfo.Tid, node);
        WriteMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.EnableMemBank, data, node);
        LockMemoryBank((ushort)InventoryCommand.MemInfo.Tid, node);
    }

    private void EndGetSettings(CommunicationMessage message)
    {
        // Only a byte equal to exactly 1 counts as enabled; 0, 2 or any other value reads back as
        // false.
        bool enabled = (message.Data[C202Hc.MemBankLSB] == 1);
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(new object[] { enabled });
    }

    #endregion
}
