/*
 * Adds current-level data to the fast fade feature. Both features live in the same memory bank.
 * Public entry points clear the affected table and hand a delegate to QueueAction. Later, that
 * delegate reads or writes the bank, and each read reply goes to an append method that adds one
 * row. Every write here unlocks the bank, writes, then locks it again.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Feature for 0-10V minimum dim level with current level and enable current level.
/// Extends <see cref="FastFadeController"/> by adding the current-level and enable-current-level data.
/// </summary>
internal class MinDimCurrentLevelController : FastFadeController
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MinDimCurrentLevelController"/> class.
    /// </summary>
    /// <param name="commManager">Communication manager for the device.</param>
    public MinDimCurrentLevelController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.MinDimCurrentLevel);

        dataTable.Columns.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        // The next line registers this same DataTable instance under a second key, so clearing or
        // filling it through either key affects the other.
        this.FeatureData.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, dataTable);
        this.FeatureData.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, dataTable);
    }

    /// <summary>
    /// Clears the current-level data and queues a read of the minimum dim bank.
    /// </summary>
    internal void ResetTablesAndQueueRead(NetworkNode node)
    {
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        // This acts on the table just cleared on the previous line, because both keys map to one
        // DataTable.
        this.FeatureData[MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        // Reads are queued with the same status value that FastFadeController uses for its reads,
        // and the writes below use the value it uses for its writes.
        this.QueueAction(() => this.ReadMinDimBank(node), MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ProtocolConstants.GetValue(13), node);
    }

    /// <summary>
    /// Clears the fast fade data and queues a locked write of the given values.
    /// </summary>
    internal void ResetFastFadeAndQueueWrite(byte[] values, NetworkNode node)
    {
        // The table is emptied here but only refilled by a later read, since the write path
        // appends no rows.
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(() => this.WriteBankLocked(values, node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ProtocolConstants.GetValue(10), node);
    }

    /// <summary>
    /// Queues a write of the minimum dim values.
    /// </summary>
    internal void QueueMinDimWrite(byte[] values, NetworkNode writeNode)
    {
        // Unlike the reset methods, no table is cleared, so the last level read stays in
        // FeatureData until the next read.
        this.QueueAction(() => this.WriteMinDimBank(values, writeNode), MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ProtocolConstants.GetValue(10), writeNode);
    }

    /// <summary>
    /// The bank is unlocked only around the write and locked again straight after it. This targets
    /// the same bank as the fast fade writes but passes a different second argument.
    /// </summary>
    private void WriteMinDimBank(byte[] values, NetworkNode writeNode)
    {
        this.UnlockMemoryBank((ushort)ProtocolConstants.GetValue(22), writeNode);
        this.WriteMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(25), values, writeNode);
        this.LockMemoryBank((ushort)ProtocolConstants.GetValue(22), writeNode);
    }

    /// <summary>
    /// Issues the same request as ReadFastFadeBank but routes replies to AppendFastFadeRow, which
    /// fills the fast fade table the same way.
    /// </summary>
    protected void ReadFastFadeStatus(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(26), (byte)ProtocolConstants.GetValue(13), this.AppendFastFadeRow, node);
    }

    protected void ReadMinDimBank(NetworkNode node)
    {
        // Uses the minimum dim second argument and a different length argument from the fast fade
        // read.
        this.ReadMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(25), (byte)ProtocolConstants.GetValue(14), this.AppendMinDimRow, node);
    }

    protected void WriteBankLocked(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)ProtocolConstants.GetValue(22), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(26), values, node);
        this.LockMemoryBank((ushort)ProtocolConstants.GetValue(22), node);
    }

    protected void AppendFastFadeRow(CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        object[] rowValues = new object[ProtocolConstants.GetValue(13)];
        // The first column stores a bool from comparing the byte, not the byte itself, while the
        // second column keeps the raw byte.
        rowValues[ProtocolConstants.GetValue(9)] = message.Data[ProtocolConstants.GetValue(9)] == ProtocolConstants.GetValue(7);
        rowValues[ProtocolConstants.GetValue(7)] = message.Data[ProtocolConstants.GetValue(7)];
        rows.Add(rowValues);
    }

    protected void AppendMinDimRow(CommunicationMessage message)
    {
        // Combines two reply bytes into one number: the byte at index GetValue(9) is shifted left
        // by GetValue(15) bits and added to the byte at index GetValue(7), so the first byte forms
        // the high part.
        int level = (message.Data[ProtocolConstants.GetValue(9)] << ProtocolConstants.GetValue(15)) + message.Data[ProtocolConstants.GetValue(7)];
        DataRowCollection rows = this.FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows;
        object[] rowValues = new object[ProtocolConstants.GetValue(13)];
        rowValues[ProtocolConstants.GetValue(9)] = level;
        // The enable column takes the raw byte at index GetValue(13), which the fast fade rows
        // never read.
        rowValues[ProtocolConstants.GetValue(7)] = message.Data[ProtocolConstants.GetValue(13)];
        rows.Add(rowValues);
    }
}
