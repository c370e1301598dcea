/// <summary>
/// Reads one memory bank from a network node, writes values back to it between an unlock and a
/// lock, and decodes a response message into a row of feature data. Every method uses the same bank
/// constant, so changing the bank means changing each use together.
/// </summary>
internal class ResetModulesHandler : MemoryBankCommandBase
{
    public ResetModulesHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { (ushort)Constants.kv(12) };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        // Reads the single bank that UsedMemoryBanks reports, so the two must stay in step.
        base.ReadMemoryBank((ushort)Constants.kv(12), (byte)Constants.kv(10), (byte)Constants.kv(2), ck, node);
    }
    protected override void WriteBankWithLock(byte[] values, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)Constants.kv(12), node);
        // The write runs after the unlock and before the relock, so the bank ends locked; an
        // exception from the write skips the relock.
        base.WriteMemoryBank((ushort)Constants.kv(12), (byte)Constants.kv(10), values, node);
        base.LockMemoryBank((ushort)Constants.kv(12), node);
    }
    protected override void RecordResponseValues(CommLayerInterface.CommunicationMessage message)
    {
        bool resetModulesValuesCommand = default;
        // Packs four message bytes into one uint with shifts and OR; the last byte is unshifted,
        // so it supplies the lowest bits.
        uint eolLabelRequisitionNum = (uint)message.Data[Constants.kv(3)] << Constants.kv(4) | (uint)message.Data[Constants.kv(6)] << Constants.kv(7) |
            (uint)message.Data[Constants.kv(8)] << Constants.kv(9) | message.Data[Constants.kv(10)];

        // Any nonzero byte reads as true and zero as false.
        resetModulesValuesCommand = System.Convert.ToBoolean(message.Data[Constants.kv(11)]);

        System.Data.DataRowCollection rows = base.FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Rows;
        // Only two slots of the row are filled; the rest stay null.
        object[] rowValues = new object[Constants.kv(6)];
        rowValues[Constants.kv(0)] = eolLabelRequisitionNum;
        rowValues[Constants.kv(3)] = resetModulesValuesCommand;
        rows.Add(rowValues);
    }
}
