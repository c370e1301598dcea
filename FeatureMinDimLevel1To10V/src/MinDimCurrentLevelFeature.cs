/*
 * Adds min-dim current level handling on top of the fast-fade feature, using the same memory bank.
 * The constructor registers one table under two keys, so both keys name the same instance. Reads
 * queue ReadMinDimBank, and each reply becomes a row holding a two-byte level and an enable byte.
 * The write methods unlock the bank, write at either the read or the write address, and relock it.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimCurrentLevelFeature : FastFadeFeature
{
    public MinDimCurrentLevelFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        var table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, table);
        // The same table object is stored under both keys, so clearing or filling either key
        // affects the other.
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, table);
    }

    internal void ReadMinDimValues(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        // This clears the table that the line above already cleared, since both keys share it.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        QueueAction(() => ReadMinDimBank(node), FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, ReadStatus, node);
    }

    internal void WriteMinDimValues(byte[] values, NetworkNode node)
    {
        // This clears and reports under the fast-fade key, not the min-dim key, and writes at
        // MinDimReadAddress like WriteFastFadeBank.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteMinDimBankValues(values, node), FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
                    WriteStatus, node);
    }

    internal void WriteMinDimLevelValues(byte[] values, NetworkNode writeNode)
    {
        // Unlike WriteMinDimValues, this leaves the table as it is, so old rows stay until the
        // next read.
        QueueAction(() => WriteMinDimLevelBank(values, writeNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
                    WriteStatus, writeNode);
    }

    private void WriteMinDimLevelBank(byte[] values, NetworkNode writeNode)
    {
        UnlockMemoryBank(MinDimLevelMemoryBank, writeNode);

        WriteMemoryBank(MinDimLevelMemoryBank, MinDimWriteAddress, values, writeNode);

        LockMemoryBank(MinDimLevelMemoryBank, writeNode);
    }

    protected void ReadMinDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank(MinDimLevelMemoryBank, MinDimReadAddress, ReadLength, AppendFastFadeRow, node);
    }

    protected void ReadMinDimBank(NetworkNode node)
    {
        // Reads from MinDimWriteAddress with MinDimReadLength, so it reads back the region that
        // WriteMinDimLevelBank writes to.
        ReadMemoryBank(MinDimLevelMemoryBank, MinDimWriteAddress, MinDimReadLength, AppendMinDimLevelRow, node);
    }

    protected void WriteMinDimBankValues(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(MinDimLevelMemoryBank, node);

        WriteMemoryBank(MinDimLevelMemoryBank, MinDimReadAddress, values, node);

        LockMemoryBank(MinDimLevelMemoryBank, node);
    }

    #region read

    protected void AppendFastFadeRow(CommunicationMessage message)
    {
        var row = new object[CodeTable.qd(13)];
        row[CodeTable.qd(9)] = message.Data[CodeTable.qd(9)] == CodeTable.qd(7);
        row[CodeTable.qd(7)] = message.Data[CodeTable.qd(7)];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(row);
    }

    protected void AppendMinDimLevelRow(CommunicationMessage message)
    {
        // One data byte is shifted left by the looked-up amount and added to another, which joins
        // the two bytes into a single level value for the int column.
        var currentValue = (message.Data[CodeTable.qd(9)] << CodeTable.qd(15)) + message.Data[CodeTable.qd(7)];
        var row = new object[CodeTable.qd(13)];
        row[CodeTable.qd(9)] = currentValue;
        row[CodeTable.qd(7)] = message.Data[CodeTable.qd(13)];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows.Add(row);
    }

    #endregion
}
