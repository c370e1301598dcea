/// <summary>
/// Reads and writes one memory bank, with the bank id and offsets taken from bg.kw. A write unlocks
/// the bank, writes the values and locks it again, in that order. A read passes OnMessageReceived
/// as its callback, which decodes an address and an enabled flag from the reply and adds them as a
/// row to the ResetModulesValuesCommand Values table in FeatureData.
/// </summary>
internal class MemoryBankHandler : MemoryBankHandlerBase
{
    public MemoryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() { return new System.Collections.Generic.List<ushort>() { (ushort)bg.kw(12), }; }
    protected override void OnReadBank(NetworkLayout.NetworkNode node) { base.ReadMemoryBank((ushort)bg.kw(12), (byte)bg.kw(10), (byte)bg.kw(2), OnMessageReceived, node); }
    protected override void OnWriteBank(byte[] values, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((ushort)bg.kw(12), node);
        base.WriteMemoryBank((ushort)bg.kw(12), (byte)bg.kw(10), values, node);
        base.LockMemoryBank((ushort)bg.kw(12), node);
    }
    protected override void OnMessageReceived(CommLayerInterface.CommunicationMessage message) {
        // Four payload bytes are each shifted by their own amount and OR-ed into one unsigned
        // address.
        uint address = (uint)message.Data[bg.kw(3)] << bg.kw(4) | (uint)message.Data[bg.kw(6)] << bg.kw(7) | (uint)message.Data[bg.kw(8)] << bg.kw(9) | message.Data[bg.kw(10)];
        // Any nonzero byte converts to true and zero converts to false.
        bool enabled = System.Convert.ToBoolean(message.Data[bg.kw(11)]);
        // Only two slots are filled, so every other entry in the row stays null.
        object[] row = new object[bg.kw(6)];
        row[bg.kw(0)] = address;
        row[bg.kw(3)] = enabled;
        base.FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(row);
    }
}
