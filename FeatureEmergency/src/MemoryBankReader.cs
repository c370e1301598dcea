/// <summary>
/// Reads and writes the settings of one memory bank on a network node. Each setter builds a small
/// byte buffer and passes it to WriteCommandEntry with the same bank, entry and flag arguments.
/// Each read requests one entry of bank mb(5) at its own offset and routes the reply to a callback.
/// The callback turns the reply's data byte into a value for dd or de. The subclasses shown
/// override the setters to unlock, write and relock the bank instead.
/// </summary>
internal class MemoryBankReader : global::NetworkDeviceBase {
    internal MemoryBankReader(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Returns a new list holding just the bank that the three reads below address.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>() { (ushort)MemoryBankMap.mb(5) };
    }

    /// <summary>
    /// Set the emergency level of an emergency light. Sets the level to maintain when an emergency occurs.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int emergencyLevel, NetworkLayout.NetworkNode node) {
        // The buffer is sized by mb(2): the level goes at index mb(0), and the constant mb(4), the
        // offset ReadLevelBank reads from, goes at index mb(1).
        byte[] value = new byte[MemoryBankMap.mb(2)];
        value[MemoryBankMap.mb(1)] = (byte)MemoryBankMap.mb(4);
        // Convert.ToByte throws OverflowException for a level outside 0 to 255 rather than
        // truncating it.
        value[MemoryBankMap.mb(0)] = System.Convert.ToByte(emergencyLevel);

        base.WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), value, node, MemoryBankMap.mb(1) != 0);
    }

    /// <summary>
    /// Set whether dimming is enabled for an emergency light.
    /// </summary>
    protected override void SetDimmingCommand(bool dimmingEnabled, NetworkLayout.NetworkNode node) {
        byte[] value = new byte[MemoryBankMap.mb(1)];
        value[MemoryBankMap.mb(0)] = (byte)((dimmingEnabled ? 1 : 0) == 1 ? MemoryBankMap.mb(2) : MemoryBankMap.mb(10));

        base.WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), value, node, MemoryBankMap.mb(1) != 0);
    }

    /// <summary>
    /// Set whether this feature is available or not.
    /// </summary>
    protected override void SetFeatureCommand(bool featureEnabled, NetworkLayout.NetworkNode node) {
        byte[] value = new byte[MemoryBankMap.mb(1)];
        // Enabled stores mb(0) and disabled stores mb(1), the reverse of the order in the dimming
        // setter.
        value[MemoryBankMap.mb(0)] = (byte)((featureEnabled ? 1 : 0) == 1 ? MemoryBankMap.mb(0) : MemoryBankMap.mb(1));

        base.WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), value, node, MemoryBankMap.mb(1) != 0);
    }

    protected override void ReadLevelBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), (byte)MemoryBankMap.mb(1), OnLevelRead, node);
    }
    protected override void ReadDimmingBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), (byte)MemoryBankMap.mb(1), OnDimmingRead, node);
    }
    protected override void ReadStateBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), (byte)MemoryBankMap.mb(1), OnStateRead, node);
    }

    /// <summary>
    /// Each callback uses only the data byte at index mb(0); a reply with too little data makes
    /// that indexing throw.
    /// </summary>
    private void OnLevelRead(CommLayerInterface.CommunicationMessage message) {
        byte value = message.Data[MemoryBankMap.mb(0)];
        dd(value);
    }
    private void OnStateRead(CommLayerInterface.CommunicationMessage message) {
        byte value = message.Data[MemoryBankMap.mb(0)];
        de(value == MemoryBankMap.mb(1));
    }
    private void OnDimmingRead(CommLayerInterface.CommunicationMessage message) {
        byte value = message.Data[MemoryBankMap.mb(0)];
        dd(value == MemoryBankMap.mb(1));
    }
}
