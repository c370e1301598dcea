/// <summary>
/// Keeps tables in the inherited FeatureData map in step with a node's Profile memory bank. Four of
/// the five queueing methods clear their table at once; every one of them hands a read or write to
/// QueueAction, which runs it later for the given node. Reads go through ReadMemoryBank with a
/// callback that turns each reply message into a table row. Every write unlocks the Profile bank,
/// writes at a fixed offset, then locks it again. FastFadeFeature's constructor runs first and
/// creates the FastFadeValues table that both classes fill, and MinDimLevelFeature adds minimum dim
/// current level handling on top of it.
/// </summary>
internal class MinDimLevelFeature : FastFadeFeature
{
    public MinDimLevelFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // This one table is registered under two keys below, so both keys resolve to the same
        // instance and a row added through one key shows under the other.
        var table = new System.Data.DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, table);
        base.FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, table);
    }
    internal void ResetMinDimLevelData(NetworkLayout.NetworkNode node)
    {
        {
            // The clear happens now, but the read runs only when the queue reaches it, so readers
            // see an empty table until AddMinDimLevelRow adds the fresh row.
            base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
            base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
            base.QueueAction(() =>
            {
                ReadMinDimLevel(node);
            }, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, CommLayerInterface.ReadWriteStatus.Read, node);
        }
    }
    internal void ResetFastFadeAndQueueWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        {
            // Only FastFadeValues is emptied, and the queued write reads nothing back, so the
            // table stays empty until a fast fade read fills it again.
            base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
            base.QueueAction(() =>
            {
                WriteBankValues(values, node);
            }, Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, CommLayerInterface.ReadWriteStatus.Write, node);
        }
    }
    internal void QueueMinDimWrite(byte[] values, NetworkLayout.NetworkNode writeNode)
    {
        {
            // Unlike the other queueing methods, nothing is cleared here, so the
            // MinDimCurrentLevel table keeps its old row after the write.
            base.QueueAction(() =>
            {
                this.WriteMinDimCurrentLevel(values, writeNode);
            }, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, CommLayerInterface.ReadWriteStatus.Write, writeNode);
        }
    }
    private void WriteMinDimCurrentLevel(byte[] values, NetworkLayout.NetworkNode writeNode)
    {
        // The write sits between unlock and lock, so the Profile bank is locked again once the
        // bytes are sent.
        base.UnlockMemoryBank((ushort)MemoryBank.Profile, writeNode);
{
base.WriteMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.MinDimCurrentLevel, values, writeNode);
}
base.LockMemoryBank((ushort)MemoryBank.Profile, writeNode);
    }
    protected void ReadFastFadeValues(NetworkLayout.NetworkNode node)
    {
        // Two bytes are read from the EnableMinDimCurrentLevel offset, and AddFastFadeRow maps
        // them to the enabled flag and the threshold.
        base.ReadMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.EnableMinDimCurrentLevel, 2, this.AddFastFadeRow, node);
    }
    protected void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        // Three bytes are read here: the first two form the level and the third fills the second
        // column.
        base.ReadMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.MinDimCurrentLevel, 3, this.AddMinDimLevelRow, node);
    }
    protected void WriteBankValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryBank.Profile, node);
{
base.WriteMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.EnableMinDimCurrentLevel, values, node);
}
base.LockMemoryBank((ushort)MemoryBank.Profile, node);
    }
    protected void AddFastFadeRow(CommLayerInterface.CommunicationMessage message)
    {
        var table = base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        var row = new object[2];
        // Only exactly 0x01 counts as enabled, so 0x00, 0x02 or any other value gives false.
        row[0] = message.Data[0] == 0x01;
        row[1] = message.Data[1];
        table.Add(row);
    }
    protected void AddMinDimLevelRow(CommLayerInterface.CommunicationMessage message)
    {
        // The first two bytes are read big-endian: Data[0]=0x01 and Data[1]=0x2C give 256 + 44 =
        // 300.
        var value = ((int)(message.Data[0]) << 8) + message.Data[1];
        var table = base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows;
        var row = new object[2];
        row[0] = value;
        // The third reply byte lands in the EnableMinDimCurrentLevel column.
        row[1] = message.Data[2];
        table.Add(row);
    }
}
internal class FastFadeFeature : DimToOffHandler
{
    public FastFadeFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // This runs before the MinDimLevelFeature constructor, so FastFadeValues already exists
        // when the derived methods clear or fill it.
        var table = new System.Data.DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, table);
    }
    internal void ResetFastFadeData(NetworkLayout.NetworkNode node)
    {
        {
            base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
            base.QueueAction(() =>
            {
                ReadFastFadeRecords(node);
            }, Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, CommLayerInterface.ReadWriteStatus.Read, node);
        }
    }
    internal void QueueFastFadeClear(byte[] values, NetworkLayout.NetworkNode node)
    {
        {
            // The table is cleared immediately, then the caller's bytes are queued for a write, as
            // given, at the EnableMinDimCurrentLevel offset.
            base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
            base.QueueAction(() =>
            {
                WriteFastFadeRecords(values, node);
            }, Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, CommLayerInterface.ReadWriteStatus.Write, node);
        }
    }
    protected void WriteFastFadeRecords(byte[] values, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryBank.Profile, node);
{
base.WriteMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.EnableMinDimCurrentLevel, values, node);
}
base.LockMemoryBank((ushort)MemoryBank.Profile, node);
    }
    protected void ReadFastFadeRecords(NetworkLayout.NetworkNode node)
    {
        // This is the same two-byte read as ReadFastFadeValues, with AppendFastFadeRecord filling
        // the row.
        base.ReadMemoryBank((ushort)MemoryBank.Profile, (byte)Offsets.HWProfile.EnableMinDimCurrentLevel, 2, this.AppendFastFadeRecord, node);
    }
    protected void AppendFastFadeRecord(CommLayerInterface.CommunicationMessage message)
    {
        var table = base.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows;
        var row = new object[2];
        // As in AddFastFadeRow, only 0x01 maps to true.
        row[0] = message.Data[0] == 0x01;
        row[1] = message.Data[1];
        table.Add(row);
    }
}
