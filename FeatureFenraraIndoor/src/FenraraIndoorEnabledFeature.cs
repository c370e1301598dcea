/*
 * Reads and writes a single on/off flag stored in a node's manufacture-data memory bank, and
 * publishes the value it reads as one boolean row in a DataTable kept in FeatureData under the
 * Enabled key. The public methods clear that table and pass the bank access to QueueAction, tagged
 * as a read or a write for the node. A read result arrives through a callback, which adds the row.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureFenraraIndoor;
using NetworkLayout;
using System.Data;
using Utility;

internal class FenraraIndoorEnabledFeature : ResistanceChannel
{
    #region Constructors


    internal FenraraIndoorEnabledFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is registered in the constructor, so later Clear and Add calls on this key
        // find it.
        var enabled = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, enabled);
        enabled.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
    }
    #endregion Constructors

    #region Public methods

    internal void RefreshEnabled(NetworkNode node)
    {
        // Clearing first leaves the table empty until OnReadEnabledSuccess adds the newly read
        // value.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(delegate { ReadEnabledState(node); },
            FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(delegate { WriteEnabledState(enabled, node); },
            FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }
    #endregion Public methods

    #region Private methods

    private void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank.ManufactureData,
            (byte)ManufactureDataOffsetFenrara.Enable, ProductDataConstants.Length,
            OnReadEnabledSuccess, node);
    }

    private void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // A single byte is written: true maps to the Enabled value and false to the Disabled
        // value.
        data[ProductDataOffsetFenrara.Enabled] = (byte)(enabled ? ReadWriteValueFenrara.Enabled : ReadWriteValueFenrara.Disabled);
        // The write is made between an unlock and a lock of the same bank.
        UnlockMemoryBank((ushort)Bank.ManufactureData, node);
        WriteMemoryBank((ushort)Bank.ManufactureData,
            (byte)ManufactureDataOffsetFenrara.Enable, data, node);
        LockMemoryBank((ushort)Bank.ManufactureData, node);
    }

    private void OnReadEnabledSuccess(CommunicationMessage message)
    {
        // Any byte other than the Enabled value, not just Disabled, is read back as false.
        bool enabled = message.Data[ProductDataOffsetFenrara.Enabled] == ReadWriteValueFenrara.Enabled;
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }
    #endregion Private methods
}
