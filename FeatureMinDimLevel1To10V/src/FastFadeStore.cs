/*
 * Keeps a node's fast-fade flag and dim-to-off threshold in a two-column table. The table is
 * filled by reading two bytes from the min-dim memory bank and changed by writing bytes back at
 * the same offset. The public entry points clear the table and then queue the read or write
 * through QueueAction.
 */
using System;
using System.Data;
using CommLayer;
using Utility.FeatureSet;
using Utility.Variables;


class FastFadeStore : DimToOffSettings
{
    public FastFadeStore(ICommunicationManager commManager)
        : base(commManager)
    {
        // Column order matters because AddFadeRow adds values by position: the Boolean flag first,
        // then the int threshold.
        DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.FastFadeValues);
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledFastFade, typeof(Boolean));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
        this.FeatureData.Add(MinDimLevelOneToTenVolt.FastFadeValues, dataTable);
    }
    internal void ResetFadeValues(NetworkLayout.NetworkNode node)
    {
        // The table is cleared first because AddFadeRow only appends, so a re-read would otherwise
        // leave a stale row ahead of the new one.
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => ReadFadeFlags(node), MinDimLevelOneToTenVolt.FastFadeValues, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    internal void QueueFadeValuesWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteFadeFlags(values, node), MinDimLevelOneToTenVolt.FastFadeValues, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    protected void ReadFadeFlags(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.DIMOFFTHRESHOLDOffset, (byte)2, AddFadeRow, node);
    }
    protected void WriteFadeFlags(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked just for this write and locked again straight after it.
        UnlockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, node);
        WriteMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.DIMOFFTHRESHOLDOffset, values, node);
        LockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, node);
    }
    protected void AddFadeRow(CommLayerInterface.CommunicationMessage message)
    {
        // A byte 0 equal to 1 gives true and any other value gives false; byte 1 becomes the
        // threshold, so {1, 25} is stored as (true, 25).
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(message.Data[0] == 1,
              message.Data[1]);
    }
}
