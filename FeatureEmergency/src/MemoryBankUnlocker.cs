/// <summary>
/// Writes directly to bank mb(5) like the writer, but unlocks before the buffer is built.
/// </summary>
internal class MemoryBankUnlocker : MemoryBankReader {
    internal MemoryBankUnlocker(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Sets the emergency level of an emergency light. 
    /// Sets the level to maintain when an emergency occurs.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int emergencyLevel, NetworkLayout.NetworkNode node) {
        // The bank is unlocked before the write and locked again after it, so the write is never
        // left to run against a locked bank.
        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);

        byte[] value = new byte[MemoryBankMap.mb(1)];
        // The plain cast keeps only the low eight bits, so a level of 256 is written as 0 and no
        // exception is raised.
        value[MemoryBankMap.mb(0)] = (byte)emergencyLevel;
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), value, node);

        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <summary>
    /// Sets whether dimming is enabled for an emergency light.
    /// </summary>
    protected override void SetDimmingCommand(bool dimmingEnabled, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);

        byte[] value = new byte[MemoryBankMap.mb(1)];
        // The stored byte comes from Utility.Conversion.ToByte, not from the mb values used
        // elsewhere.
        value[MemoryBankMap.mb(0)] = Utility.Conversion.ToByte(dimmingEnabled);
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), value, node);

        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <summary>
    /// Sets whether this feature is available or not.
    /// </summary>
    protected override void SetFeatureCommand(bool featureEnabled, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);

        byte[] value = new byte[MemoryBankMap.mb(1)];
        value[MemoryBankMap.mb(0)] = Utility.Conversion.ToByte(featureEnabled);
        base.WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), value, node);

        base.LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }
}
