/// <summary>
/// Reads and writes a node's coded-mains settings as single bytes in a memory bank, using the read,
/// write, unlock and lock calls inherited from MemoryBankDevice. Each overridden write method
/// unlocks the bank, writes one byte per setting and then locks it again, so several settings can
/// share one unlock and lock pair. Reads are asynchronous: each Read method passes a callback that
/// decodes message.Data and adds a one-cell row to the FeatureData table for that feature through
/// AddRow. Most calls address the nj(6) bank, which UsedMemoryBanks reports, but ReadHasOverride
/// reads the nj(8) bank and decodes a single bit rather than a byte.
/// </summary>
internal class CodedMainsDevice : MemoryBankDevice
{
    public CodedMainsDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    /// <summary>
    /// Reports only the nj(6) bank, which every write in this class targets.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort> { (ushort)ValueSource.nj(6) };
    }
    protected override void ReadEnabledState(NetworkLayout.NetworkNode node) {
        // The value is not returned here; OnEnabledRead records it when the reply message arrives.
        base.ReadMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(5), (byte)ValueSource.nj(1), new System.Action<CommLayerInterface.CommunicationMessage>(OnEnabledRead), node);
    }
    protected override void SetEnabled(bool enabled, NetworkLayout.NetworkNode node) {
        // True is stored as nj(1) and false as nj(0), and OnEnabledRead compares the stored byte
        // with nj(1), so the two stay matched.
        byte value = (byte)(enabled ? ValueSource.nj(1) : ValueSource.nj(0));
        // Unlocks before the write and locks after it, the same order that SetOverride and
        // __n5af0acca57065538ce20fc86 use.
        base.UnlockMemoryBank((ushort)ValueSource.nj(6), node);
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = value;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(5), data, node);
        base.LockMemoryBank((ushort)ValueSource.nj(6), node);
    }
    protected override void ReadOverride(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(7), (byte)ValueSource.nj(1), new System.Action<CommLayerInterface.CommunicationMessage>(OnOverrideRead), node);
    }
    protected override void ReadHasOverride(NetworkLayout.NetworkNode node) {
        // Reads from the nj(8) bank, not the nj(6) bank that the other reads use, and
        // OnHasOverrideRead keeps only one bit of the returned byte.
        base.ReadMemoryBank((ushort)ValueSource.nj(8), (byte)ValueSource.nj(9), (byte)ValueSource.nj(1), new System.Action<CommLayerInterface.CommunicationMessage>(OnHasOverrideRead), node);
    }
    protected override void SetOverride(bool isOverridden, NetworkLayout.NetworkNode node) {
        // The encoding is inverted compared with SetEnabled: overridden is stored as nj(0) and not
        // overridden as nj(1), and OnOverrideRead treats a stored nj(0) as overridden.
        byte value = (byte)(isOverridden ? ValueSource.nj(0) : ValueSource.nj(1));
        base.UnlockMemoryBank((ushort)ValueSource.nj(6), node);
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = value;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(7), data, node);
        base.LockMemoryBank((ushort)ValueSource.nj(6), node);
    }
    protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node) {
        // Fetches the whole settings block in one read, starting at nj(10), which is also the
        // FadeTime write address, so OnAllValuesRead indexes message.Data by position within that
        // block.
        base.ReadMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(10), (byte)ValueSource.nj(11), new System.Action<CommLayerInterface.CommunicationMessage>(OnAllValuesRead), node);
    }
    /// <summary>
    /// Every key read below must be present in values, or the dictionary indexer throws
    /// KeyNotFoundException; FastFadeTime is looked up only when HasFastFadeTime is true, so it may
    /// be left out otherwise.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(System.Collections.Generic.Dictionary<string, byte> values, NetworkLayout.NetworkNode node, bool HasFastFadeTime) {
        // One unlock covers all the single-byte writes below, and the bank is locked only after
        // the last scene has been written.
        base.UnlockMemoryBank((ushort)ValueSource.nj(6), node);
        WriteFadeTime(values[Utility.FeatureSet.CodedMains.FadeTime], node);
        if (HasFastFadeTime) {
            WriteFastFadeTime(values[Utility.FeatureSet.CodedMains.FastFadeTime], node);
        }
        WriteFallbackDetectionTime(values[Utility.FeatureSet.CodedMains.FallbackDetectionTime], node);
        WritePowerOnLevel(values[Utility.FeatureSet.CodedMains.PowerOnLevel], node);
        // Each scene's bank address is passed in explicitly, so changing the order of these calls
        // does not move any data, but each address must match the position that OnAllValuesRead
        // reads for that scene.
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene0], (byte)ValueSource.nj(12), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene1], (byte)ValueSource.nj(13), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene2], (byte)ValueSource.nj(14), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene3], (byte)ValueSource.nj(15), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene4], (byte)ValueSource.nj(16), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene5], (byte)ValueSource.nj(17), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene6], (byte)ValueSource.nj(18), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene7], (byte)ValueSource.nj(11), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene8], (byte)ValueSource.nj(9), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene9], (byte)ValueSource.nj(19), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene10], (byte)ValueSource.nj(20), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene11], (byte)ValueSource.nj(21), node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene12], (byte)ValueSource.nj(22), node);
        base.LockMemoryBank((ushort)ValueSource.nj(6), node);
    }
    /// <summary>
    /// Writes one byte without unlocking or locking, so the caller must unlock the bank before
    /// calling it.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = fadeTime;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(10), data, node);
    }
    private void WriteFastFadeTime(byte fastFadeTime, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = fastFadeTime;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(23), data, node);
    }
    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = fallbackDetectionTime;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(24), data, node);
    }
    private void WritePowerOnLevel(byte dimPercentage, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = dimPercentage;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), (byte)ValueSource.nj(25), data, node);
    }
    /// <summary>
    /// Works the same way as the other write helpers, except that the caller supplies the bank
    /// address.
    /// </summary>
    private void WriteScene(byte dimPercentage, byte address, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ValueSource.nj(1)];
        data[ValueSource.nj(0)] = dimPercentage;
        base.WriteMemoryBank((ushort)ValueSource.nj(6), address, data, node);
    }
    private void OnEnabledRead(CommLayerInterface.CommunicationMessage message) {
        // Only a byte equal to nj(1) counts as enabled; any other stored value is reported as
        // false.
        AddRow(Utility.FeatureSet.CodedMains.Enabled, message.Data[ValueSource.nj(0)] == ValueSource.nj(1));
    }
    private void OnOverrideRead(CommLayerInterface.CommunicationMessage message) {
        // A stored nj(0) means overridden, which matches the inverted encoding written by
        // SetOverride.
        AddRow(Utility.FeatureSet.CodedMains.Override, message.Data[ValueSource.nj(0)] == ValueSource.nj(0));
    }
    private void OnHasOverrideRead(CommLayerInterface.CommunicationMessage message) {
        byte[] raw = new byte[ValueSource.nj(1)];
        raw[ValueSource.nj(0)] = message.Data[ValueSource.nj(0)];
        // BitArray numbers the bits from the least significant bit of the first byte, so for the
        // byte 0x05 indices 0 and 2 are true; the index below picks one bit and ignores the rest
        // of the byte.
        System.Collections.BitArray flags = new System.Collections.BitArray(raw);
        bool HasOverride = flags[ValueSource.nj(0)];
        AddRow(Utility.FeatureSet.CodedMains.HasOverride, HasOverride);
    }
    private void OnAllValuesRead(CommLayerInterface.CommunicationMessage message) {
        // These indices are positions within the block read by __n8b9794607bbcacfe485db95b, not
        // bank addresses, which is why they differ from the addresses used when writing; FadeTime
        // sits at the start of the block.
        AddRow(Utility.FeatureSet.CodedMains.FadeTime, message.Data[ValueSource.nj(0)]);
        AddRow(Utility.FeatureSet.CodedMains.FastFadeTime, message.Data[ValueSource.nj(1)]);
        AddRow(Utility.FeatureSet.CodedMains.FallbackDetectionTime, message.Data[ValueSource.nj(4)]);
        AddRow(Utility.FeatureSet.CodedMains.PowerOnLevel, message.Data[ValueSource.nj(26)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene0, message.Data[ValueSource.nj(5)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene1, message.Data[ValueSource.nj(7)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene2, message.Data[ValueSource.nj(10)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene3, message.Data[ValueSource.nj(23)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene4, message.Data[ValueSource.nj(24)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene5, message.Data[ValueSource.nj(25)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene6, message.Data[ValueSource.nj(12)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene7, message.Data[ValueSource.nj(13)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene8, message.Data[ValueSource.nj(14)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene9, message.Data[ValueSource.nj(15)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene10, message.Data[ValueSource.nj(16)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene11, message.Data[ValueSource.nj(17)]);
        AddRow(Utility.FeatureSet.CodedMains.Scene12, message.Data[ValueSource.nj(18)]);
    }
    private void AddRow(string feature, object value) {
        // Each row holds a single cell with the decoded value, and the FeatureData entry for the
        // feature key must already exist.
        object[] row = new object[ValueSource.nj(1)];
        row[ValueSource.nj(0)] = value;
        base.FeatureData[feature].Rows.Add(row);
    }
}
