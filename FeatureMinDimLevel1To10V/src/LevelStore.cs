/*
 * Extends the fast-fade store with a current-level value read from the trim-pot offset of the same
 * min-dim memory bank. Reads and writes are queued through QueueAction, and each write is wrapped
 * in an unlock and a lock of the bank. Results land in tables held in FeatureData, where
 * AddLevelRow turns the raw reply into a 16-bit level plus one extra byte.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using Timer = System.Timers.Timer;
using Utility.FeatureSet;
using Utility.Variables;


class LevelStore : FastFadeStore
{
    public LevelStore(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        this.FeatureData.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, dataTable);
        // Both keys point at the same DataTable, so clearing or filling through either key affects
        // the other.
        this.FeatureData.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, dataTable);
    }



    internal void ResetAndReadLevels(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        this.FeatureData[MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        QueueAction(() => ReadLevelCounts(node), MinDimLevelOneToTenVolt.MinDimCurrentLevel, ReadWriteStatus.Read, node);
    }
    internal void QueueLevelValuesWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        // This clears and tags the fast-fade table, which matches WriteLevelValues: that method
        // writes at the dim-to-off threshold offset, not the trim-pot offset.
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteLevelValues(values, node), MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.Write, node);
    }
    internal void QueueLevelBankWrite(byte[] values, NetworkLayout.NetworkNode writeNode)
    {
        // Unlike the other queue methods, this one clears no table before queueing its write.
        QueueAction(() => WriteDimmCurrLevel(values, writeNode), MinDimLevelOneToTenVolt.MinDimCurrentLevel, ReadWriteStatus.Write, writeNode);
    }
    void WriteDimmCurrLevel(byte[] values, NetworkLayout.NetworkNode writeNode)
    {
        UnlockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, writeNode);
        WriteMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.CurrentLevelTrimPOTByteOffset, values, writeNode);
        LockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, writeNode);
    }
    protected void ReadLevelValues(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.DIMOFFTHRESHOLDOffset, (byte)2, AddFastFadeRow, node);
    }
    protected void ReadLevelCounts(NetworkLayout.NetworkNode node)
    {
        // The length argument is FeatureConfig.CurrentLevelTrimPOTBitMask cast to a byte, and the
        // reply goes to AddLevelRow, which reads three bytes of it.
        ReadMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.CurrentLevelTrimPOTByteOffset, (byte)FeatureConfig.CurrentLevelTrimPOTBitMask, AddLevelRow, node);
    }
    protected void WriteLevelValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, node);
        WriteMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, (byte)FeatureConfig.DIMOFFTHRESHOLDOffset, values, node);
        LockMemoryBank((ushort)FeatureConfig.MinDimV1To10VoltBankNumber, node);
    }
    protected void AddFastFadeRow(CommunicationMessage message)
    {
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(message.Data[0] == 1,
              message.Data[1]);
    }
    protected void AddLevelRow(CommunicationMessage message)
    {
        // Bytes 0 and 1 form a big-endian value, so 0x01 and 0x2C give 256 + 44 = 300; byte 2 goes
        // in the second column.
        int Level = message.Data[0] << 8 | message.Data[1];
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows.Add(Level, message.Data[2]);
    }
}
