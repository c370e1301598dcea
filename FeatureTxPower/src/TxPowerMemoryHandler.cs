/// <summary>
/// Reads and writes one memory bank of a network node through the base class, unlocking it around
/// each write; each read reply becomes a one-column row in the TxPower feature table, holding the
/// message's first data byte as a signed value.
/// </summary>
internal class TxPowerMemoryHandler : MemoryBankHandlerBase {
    public TxPowerMemoryHandler(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>() { (ushort)ConstantLookup.kz(4) };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantLookup.kz(4), (byte)ConstantLookup.kz(3), (byte)ConstantLookup.kz(1), new System.Action<CommLayerInterface.CommunicationMessage>(co), node);
    }
    protected override void ApplyTxPowerWrite(byte[] values, NetworkLayout.NetworkNode node) {
        // The unlock, write and lock calls must run in this order on the same bank.
        base.UnlockMemoryBank((ushort)ConstantLookup.kz(4), node);
        base.WriteMemoryBank((ushort)ConstantLookup.kz(4), (byte)ConstantLookup.kz(3), values, node);
        base.LockMemoryBank((ushort)ConstantLookup.kz(4), node);
    }
    protected override void AddTxPowerRow(CommLayerInterface.CommunicationMessage message) {
        System.Data.DataRowCollection rows = base.FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows;
        object[] rowValues = new object[ConstantLookup.kz(1)];
        // The byte is cast to sbyte, so a raw 0xFE is stored as -2 rather than 254.
        rowValues[ConstantLookup.kz(0)] = (object)(sbyte)message.Data[ConstantLookup.kz(0)];
        rows.Add(rowValues);
    }
}
