/*
 * Extends the fast-fade layer with a min-dim current-level table and its own bank reads and
 * writes. The constructor builds one table and registers it under two FeatureData keys. Reads
 * queue ReadCurrentLevelBank, whose replies become rows through AddMinDimCurrentRow. Writes use
 * the same unlock, write and lock sequence as the base class. The ConstantTable.qd(26) argument
 * serves the fast-fade region and the ConstantTable.qd(25) argument serves the current-level
 * region.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class MinDimCurrentLayer : FastFadeLayer
{
	#region Class Memebers
	public MinDimCurrentLayer(ICommunicationManager commManager) : base(commManager)//MinDimCurrentLayer Constructor
	{
		DataTable dataFadeValues = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        dataFadeValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        dataFadeValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, dataFadeValues);
        // Both keys refer to the same DataTable object, so clearing or reading through either key
        // affects the same rows.
        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, dataFadeValues);
	}//end of public MinDimCurrentLayer(ICommunicationManager commManager)

    #region MemoryBanks
    internal void QueueBankRead(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        // This clears the same table a second time, because both keys share one object.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        QueueAction(() => ReadCurrentLevelBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ConstantTable.qd(13), node);
    }

    internal void QueueBankWrite(byte[] values, NetworkNode node)
    {
        // Clears and queues under the FastFadeValues key, not the current-level key, and
        // WriteMinDimBank writes the fast-fade region.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteMinDimBank(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    /// <summary>
    /// Unlike the other queue methods, this one clears no table before queuing. Its write goes to
    /// the ConstantTable.qd(25) region, which ReadCurrentLevelBank reads.
    /// </summary>
    internal void QueueSafeWrite(byte[] values, NetworkNode writeNode)
    {
        QueueAction(() => WriteCurrentLevelBank(values, writeNode), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ConstantTable.qd(10), writeNode);
    }

    private void WriteCurrentLevelBank(byte[] values, NetworkNode writeNode)
    {
        UnlockMemoryBank((ushort)ConstantTable.qd(22), writeNode);

        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(25), values, writeNode);

        LockMemoryBank((ushort)ConstantTable.qd(22), writeNode);
    }

    protected void ReadMinDimBank(NetworkNode node)
    {
        // This takes the same arguments as ReadFastFadeBank and fills the FastFadeValues table
        // through AddFastFadeRow.
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(26), (byte)ConstantTable.qd(13), (message) => AddFastFadeRow(message), node);
    }

    protected void ReadCurrentLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(25), (byte)ConstantTable.qd(14), (message) => AddMinDimCurrentRow(message), node);
    }

    protected void WriteMinDimBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);

        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(26), values, node);

        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    protected void AddFastFadeRow(CommunicationMessage message)
    {
        DataRowCollection dataRows = FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        object[] row = new object[ConstantTable.qd(13)];
        row[ConstantTable.qd(9)] = (message.Data[ConstantTable.qd(9)] == ConstantTable.qd(7));
        row[ConstantTable.qd(7)] = message.Data[ConstantTable.qd(7)];
        dataRows.Add(row);
    }

    protected void AddMinDimCurrentRow(CommunicationMessage message)
    {
        // Combines two data bytes into one int: the first is shifted left by ConstantTable.qd(15)
        // and then the second is added.
        int sectionID = (message.Data[ConstantTable.qd(9)] << ConstantTable.qd(15)) + message.Data[ConstantTable.qd(7)];
        DataRowCollection dataRows = FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows;
        object[] row = new object[ConstantTable.qd(13)];
        row[ConstantTable.qd(9)] = sectionID;
        // The value column takes a third data byte, and the section id goes in the first column.
        row[ConstantTable.qd(7)] = message.Data[ConstantTable.qd(13)];
        dataRows.Add(row);
    }
    #endregion
    #endregion
}//end of class MinDimCurrentLayer
