/*
 * Reads and writes a device's two fast-fade settings (an on/off flag and a threshold) in the
 * module configuration memory bank, and keeps them in a DataTable registered in FeatureData.
 * Reload and write requests clear that table, then queue a read or write action tagged with the
 * fast-fade key, a READ or WRITE status and the node. A queued read fetches two bytes starting at
 * FF_ENABLE, and AddFastFadeRow turns each reply into one row. A write unlocks the bank, writes
 * the given bytes at the same address and locks the bank again.
 */
using System.Data;

using NetworkLayout;

using CommLayer;
using CommLayerInterface;

using Utility;

internal class FastFadeDevice : DimToOffSettingsLoader
{
    #region Constructor
    public FastFadeDevice(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, dataTable);
    }
    #endregion

    #region Custom Control Read
    internal void ReloadFastFadeValues(NetworkNode node)
    {
        // Emptying the table before queuing removes stale rows while the read is pending, and the
        // reply adds rows afresh.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();

        this.QueueAction(() => { this.ReadFastFadeMemory(node); }, FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
                                                ReadWriteStatus.READ, node);
    }

    internal void QueueFastFadeWrite(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();

        this.QueueAction(() => { this.WriteFastFadeMemory(values, node); }, FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
                                                ReadWriteStatus.WRITE, node);
    }

    protected void ReadFastFadeMemory(NetworkNode node)
    {
        this.ReadMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.FF_ENABLE, 2, AddFastFadeRow, node);
    }

    protected void WriteFastFadeMemory(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank(MemoryBanks.MODULE_CONFIG, node);
        this.WriteMemoryBank(MemoryBanks.MODULE_CONFIG, MemoryAddress.FF_ENABLE, values, node);
        this.LockMemoryBank(MemoryBanks.MODULE_CONFIG, node);
    }
    #endregion

    #region Response
    protected void AddFastFadeRow(CommunicationMessage message)
    {
        object[] data = new object[2];
        // The flag is true only when the first byte is exactly 1, so 0, 2 or 255 all give false.
        data[0] = message.Data[0] == 1;
        data[1] = message.Data[1];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(data);
    }
    #endregion
}
