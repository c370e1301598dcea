/*
 * Keeps a fast-fade table in FeatureData and fills or writes it through one device memory bank.
 * The constructor registers a two-column table (a bool flag and an int threshold). The queue
 * methods empty that table and hand a read or write to QueueAction for a given node. A read sends
 * each reply message to AddFastFadeRowFromMessage, which appends one row. A write is wrapped
 * between an unlock and a lock of the same bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class FastFadeLayer : DimToOffFeature
{
	#region Class Memebers
	public FastFadeLayer(ICommunicationManager commManager) : base(commManager)//FastFadeLayer Constructor
	{
		// The table's name is also its FeatureData key, which the queue methods and the row
		// builder use to find it.
		DataTable dataFadeValues = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        dataFadeValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        dataFadeValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, dataFadeValues);
	}//end of public FastFadeLayer(ICommunicationManager commManager)

    #region MemoryBanks
    internal void QueueFastFadeRead(NetworkNode node)
    {
        // Emptied before queuing so that rows from an earlier read don't mix with the new replies.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => ReadFastFadeBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantTable.qd(13), node);
    }

    internal void QueueFastFadeWrite(byte[] values, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteFastFadeBank(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    protected void ReadFastFadeBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(26), (byte)ConstantTable.qd(13), (message) => AddFastFadeRowFromMessage(message), node);
    }

    protected void WriteFastFadeBank(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock all take the same ConstantTable.qd(22) bank value, so changing
        // the bank means changing all three.
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);

        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(26), values, node);

        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    protected void AddFastFadeRowFromMessage(CommunicationMessage message)
    {
        DataRowCollection dataRows = FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        object[] row = new object[ConstantTable.qd(13)];
        // The first column stores whether one data byte equals a constant, which fits its bool
        // type. The second column takes a raw data byte.
        row[ConstantTable.qd(9)] = (message.Data[ConstantTable.qd(9)] == ConstantTable.qd(7));
        row[ConstantTable.qd(7)] = message.Data[ConstantTable.qd(7)];
        dataRows.Add(row);
    }
    #endregion
    #endregion
}//end of class FastFadeLayer
