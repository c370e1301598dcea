/*
 * Extends the fast-fade loader with the minimum dim level, which is read and written as bytes at
 * MIN_DIM_LEVEL in the module configuration bank. Its constructor builds one two-column table and
 * registers that same table under two keys, so both keys see the same rows. Reload and write
 * methods queue actions through QueueAction, and replies arrive in the Add...Row callbacks, which
 * append rows to the tables in FeatureData. It also has its own copy of the fast-fade read, write
 * and row-building steps.
 */
using System;
using System.Data;

using NetworkLayout;

using CommLayer;
using CommLayerInterface;

using Utility;

internal class MinDimLevelDevice : FastFadeDevice
{
    #region Constructor
    public MinDimLevelDevice(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, dataTable);
        // The same DataTable instance goes under a second key, so a row added through
        // MinDimCurrentLevel is also seen through EnableMinDimCurrentLevel.
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, dataTable);
    }
    #endregion

    #region Read
    internal void ReloadMinDimLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        // Both keys point to the same table, so this second Clear empties it again.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();

        this.QueueAction(() => { this.ReadMinDimMemory(node); }, FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
                                                ReadWriteStatus.READ, node);
    }

    internal void WriteFastFadeValues(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();

        this.QueueAction(() => { this.WriteFastFadeMemory2(values, node); }, FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
                                                ReadWriteStatus.WRITE, node);
    }

    internal void WriteMinDimLevel(byte[] values, NetworkNode writeNode)
    {
        // Unlike the other write requests, this one leaves the cached table untouched, so its rows
        // stay until the next reload.
        this.QueueAction(() => { this.WriteMinDimMemory(values, writeNode); }, FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
                                                ReadWriteStatus.WRITE, writeNode);
    }
    #endregion

    #region Memory Access
    private void WriteMinDimMemory(byte[] values, NetworkNode writeNode)
    {
        this.UnlockMemoryBank(MemoryBanks.MODULE_CONFIG, writeNode);
        this.WriteMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.MIN_DIM_LEVEL, values, writeNode);
        this.LockMemoryBank(MemoryBanks.MODULE_CONFIG, writeNode);
    }

    protected void ReadFastFadeMemory2(NetworkNode node)
    {
        this.ReadMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.FF_ENABLE, 2, AddFastFadeRow2, node);
    }

    protected void ReadMinDimMemory(NetworkNode node)
    {
        // Three bytes are read: two for the level and one for the enable value, which AddMinDimRow
        // unpacks.
        this.ReadMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.MIN_DIM_LEVEL, 3, AddMinDimRow, node);
    }

    protected void WriteFastFadeMemory2(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank(MemoryBanks.MODULE_CONFIG, node);
        this.WriteMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.FF_ENABLE, values, node);
        this.LockMemoryBank(MemoryBanks.MODULE_CONFIG, node);
    }
    #endregion

    #region Response
    protected void AddFastFadeRow2(CommunicationMessage message)
    {
        object[] data = new object[2];
        data[0] = message.Data[0] == 1;
        data[1] = message.Data[1];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(data);
    }

    protected void AddMinDimRow(CommunicationMessage message)
    {
        // The first two bytes form a big-endian value, so bytes 0x01 and 0x2C give 256 + 44 = 300.
        int volts = ((int)message.Data[0] << 8) + (int)message.Data[1] ;
        object[] data = new object[2];
        data[0] = volts;
        // The third byte is stored unchanged in the enable column.
        data[1] = message.Data[2];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows.Add(data);
    }
    #endregion
}
