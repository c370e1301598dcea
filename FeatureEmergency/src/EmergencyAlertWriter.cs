/// <summary>
/// Writes each setting straight into memory bank mb(5), always unlocking it first and locking it
/// again after the single write.
/// </summary>
internal class EmergencyAlertWriter : global::MemoryBankReader {
    internal EmergencyAlertWriter(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Sets the emergency level of an emergency light. 
    /// Sets the level to maintain when an emergency occurs.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int emergencyLevel, NetworkLayout.NetworkNode node) {
        // A one-byte buffer holds the level, written at offset mb(4) of the bank.
        byte[] value = new byte[MemoryBankMap.mb(1)];
        // Convert.ToByte throws OverflowException for levels outside 0 to 255, so an out-of-range
        // level is never sent.
        value[MemoryBankMap.mb(0)] = System.Convert.ToByte(emergencyLevel);

        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), value, node);
        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <summary>
    /// Sets whether dimming is enabled for an emergency light.
    /// </summary>
    protected override void SetDimmingCommand(bool dimmingEnabled, NetworkLayout.NetworkNode node) {
        byte[] value = new byte[MemoryBankMap.mb(1)];
        // Enabled is stored as mb(1) and disabled as mb(0), at offset mb(6) of the bank.
        value[MemoryBankMap.mb(0)] = (byte)((dimmingEnabled ? 1 : 0) == 1 ? MemoryBankMap.mb(1) : MemoryBankMap.mb(0));

        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), value, node);
        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <summary>
    /// Sets whether this feature is available or not.
    /// </summary>
    protected override void SetFeatureCommand(bool featureEnabled, NetworkLayout.NetworkNode node) {
        byte[] value = new byte[MemoryBankMap.mb(1)];
        // Enabled is stored as mb(1) and disabled as mb(0), at offset mb(7) of the bank.
        value[MemoryBankMap.mb(0)] = (byte)((featureEnabled ? 1 : 0) == 1 ? MemoryBankMap.mb(1) : MemoryBankMap.mb(0));

        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), value, node);
        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }
}
