using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Feature for 0-10V fast fade with enable fast fade and dim-to-off threshold.
/// </summary>
internal class FastFadeController : DimToOffFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FastFadeController"/> class.
    /// </summary>
    /// <param name="commManager">Communication manager for the device.</param>
    public FastFadeController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.FastFadeValues);

        // Column order matters: the Append methods fill rows by position, putting the bool at
        // index 0 and the int at index 1.
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
        // This key is registered here, so a derived constructor must not add it again;
        // Dictionary-style Add would throw on a duplicate.
        this.FeatureData.Add(MinDimLevelOneToTenVolt.FastFadeValues, dataTable);
    }

    /// <summary>
    /// Clears the fast fade data and queues a read of the fast fade bank.
    /// </summary>
    internal void ResetFastFadeAndQueueRead(NetworkNode node)
    {
        // The table is cleared before the read is queued, so the table shows only the newest
        // result and not stale rows.
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(() => this.ReadFastFadeBank(node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ProtocolConstants.GetValue(13), node);
    }

    /// <summary>
    /// Clears the fast fade data and queues a write of the given values.
    /// </summary>
    internal void ResetFastFadeAndQueueBankWrite(byte[] values, NetworkNode node)
    {
        this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(() => this.WriteFastFadeBank(values, node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ProtocolConstants.GetValue(10), node);
    }

    protected void ReadFastFadeBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(26), (byte)ProtocolConstants.GetValue(13), this.AppendFastFadeStatusRow, node);
    }

    protected void WriteFastFadeBank(byte[] values, NetworkNode node)
    {
        // The bank has to be unlocked for the write to take effect; it is locked again right
        // after. An exception during the write skips the relock.
        this.UnlockMemoryBank((ushort)ProtocolConstants.GetValue(22), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.GetValue(22), (byte)ProtocolConstants.GetValue(26), values, node);
        this.LockMemoryBank((ushort)ProtocolConstants.GetValue(22), node);
    }

    protected void AppendFastFadeStatusRow(CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        object[] rowValues = new object[ProtocolConstants.GetValue(13)];
        // Row values are filled by position in the table's column order: a bool for the enabled
        // flag, then the raw byte for the threshold.
        rowValues[ProtocolConstants.GetValue(9)] = message.Data[ProtocolConstants.GetValue(9)] == ProtocolConstants.GetValue(7);
        rowValues[ProtocolConstants.GetValue(7)] = message.Data[ProtocolConstants.GetValue(7)];
        rows.Add(rowValues);
    }
}
