/*
 * Adds reading and writing of the minimum dim level on top of the fast-fade handling, and uses the
 * same queued pattern against the user memory bank. One table is registered under two keys,
 * MinDimCurrentLevel and EnableMinDimCurrentLevel. A queued read calls ReadMemoryBank at the
 * WCLxMin address and passes each reply to AddMinDimRow, which decodes a 16-bit level and a flag
 * byte into one row. Writes unlock the bank, write the given bytes at the block's address and then
 * lock the bank again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;
using Utility.FeatureSet;
using System.Data;

class MinDimLevelFeature : FastFadeFeature
{
    public MinDimLevelFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable minDimLevelV1To10DataTable = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        minDimLevelV1To10DataTable.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        minDimLevelV1To10DataTable.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, minDimLevelV1To10DataTable);
        // Both keys refer to the same table object, so a clear or a new row made through one key
        // is also seen through the other.
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, minDimLevelV1To10DataTable);
    }

    internal void QueueMinDimRead(NetworkLayout.NetworkNode node)
    {
        // Both clears act on the one shared table, so after the first call the second finds it
        // already empty.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        QueueAction(() => ReadMinDimRows(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, ReadWriteStatus.READ, node);
    }

    internal void QueueFastFadeWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteFastFadeBank(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.WRITE, node);
        
    }

    internal void QueueMinDimWrite(byte[] values, NetworkNode writeNode)
    {
        // This method queues the write without clearing any table beforehand.
        QueueAction(() => WriteMinDimBank(values, writeNode), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, ReadWriteStatus.WRITE, writeNode);
    }

    private void WriteMinDimBank(byte[] values, NetworkNode writeNode)
    {
        // The write to WCLxMin.MemoryAddress must stay between the unlock call and the lock call.
        UnlockMemoryBank((ushort)MemoryBanks.UserMemoryBank, writeNode);
        //Write WLCxMN
        WriteMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxMin.MemoryAddress, values, writeNode);
        LockMemoryBank((ushort)MemoryBanks.UserMemoryBank, writeNode);
    }

    protected void ReadMinDimRows(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxMin.MemoryAddress, (byte)WCLxMin.BytArrayLength, new Action<CommunicationMessage>(AddMinDimRow), node);
    }

    protected void ReadFastFadeRows(NetworkLayout.NetworkNode node)
    {
        // Reads the same fast-fade block as the base class's read, but sends each reply to
        // AddFastFadeRow.
        ReadMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxFADE.MemoryAddress, (byte)WCLxFADE.BytArrayLength, new Action<CommunicationMessage>(AddFastFadeRow), node);
    }

    protected void WriteFastFadeBank(byte[] values, NetworkNode node)
    {
        //Unlock Block
        UnlockMemoryBank((ushort)MemoryBanks.UserMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxFADE.MemoryAddress, values, node);
        LockMemoryBank((ushort)MemoryBanks.UserMemoryBank, node);
    }

    protected void AddFastFadeRow(CommLayerInterface.CommunicationMessage message)
    {
        // Decodes the reply the same way as AddFastFadeRecord: the first byte becomes a bool flag
        // and the second byte becomes the threshold.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(new object[] { message.Data[0] == 0x01, message.Data[1] });
    }

    protected void AddMinDimRow(CommLayerInterface.CommunicationMessage message)
    {
        // Bytes 0 and 1 form a big-endian 16-bit level, so 0x01 and 0x2C give 256 + 44 = 300. Byte
        // 2 fills the enable column.
        int value = (message.Data[0] << 8) + message.Data[1];
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows.Add(new object[] { value, message.Data[2] });
    }
}
