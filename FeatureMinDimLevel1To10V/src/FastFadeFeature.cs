/*
 * Reads and writes a fast-fade block in a node's user memory bank through queued actions, and
 * keeps the results in the FeatureData table stored under the FastFadeValues key. Each queue
 * method clears that table and then passes a closure, a key, a read or write status and the node
 * to QueueAction. The read closure asks ReadMemoryBank for the block and hands each reply message
 * to AddFastFadeRecord, which turns it into one row. The write closure unlocks the bank before
 * writing and locks it again afterwards.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;
using Utility.FeatureSet;
using System.Data;

class FastFadeFeature : DimToOffFeature
{
    public FastFadeFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table gets a bool column for the enabled flag and an int column for the threshold.
        // The threshold column is added after the table is registered, and AddFastFadeRecord
        // supplies values for both columns in that order.
        DataTable enaleFastFadeDataTable = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        enaleFastFadeDataTable.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, enaleFastFadeDataTable);
        enaleFastFadeDataTable.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
    }

    internal void QueueFastFadeRead(NetworkLayout.NetworkNode node)
    {
        // Clearing first keeps rows from an earlier read out of the results of this one.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => ReadFastFadeBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.READ, node);
    }

    internal void QueueFastFadeWriteValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteFastFadeBankLocked(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.WRITE, node);
        
    }

    protected void ReadFastFadeBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxFADE.MemoryAddress, (byte)WCLxFADE.BytArrayLength, new Action<CommunicationMessage>(AddFastFadeRecord), node);
    }

    protected void WriteFastFadeBankLocked(byte[] values, NetworkNode node)
    {
        //Unlock Block
        UnlockMemoryBank((ushort)MemoryBanks.UserMemoryBank, node);
        // The write is made only between the unlock call and the lock call, so that order must be
        // kept.
        WriteMemoryBank((ushort)MemoryBanks.UserMemoryBank, (byte)WCLxFADE.MemoryAddress, values, node);
        LockMemoryBank((ushort)MemoryBanks.UserMemoryBank, node);
    }

    protected void AddFastFadeRecord(CommLayerInterface.CommunicationMessage message)
    {
        // A first byte equal to 0x01 gives true and any other value gives false. The second byte
        // fills the threshold column, so the bytes 01 05 give the row (true, 5).
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(new object[] { message.Data[0] == 0x01, message.Data[1] });
    }
}
