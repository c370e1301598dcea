/*
 * Reads and writes Coded Mains scene settings held in one device memory bank, whose bank number
 * comes from AddressTable entry 6. The base class calls the Read methods, which request bytes and
 * hand the reply to a private callback. Each callback appends a row to the matching FeatureData
 * table. The Apply methods wrap each group of writes between an unlock and a lock of that same
 * bank. Offsets and lengths all come from AddressTable rather than from literals.
 */
using System.Collections.Generic;
using DeviceLayerInterface;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Device feature for Coded Mains.
/// </summary>
internal class CodedMainsSceneDevice : MemoryBankDevice
{
    /// <summary>
    /// Takes no state of its own; the communication manager is passed straight to the base class,
    /// which performs the actual bank reads and writes.
    /// </summary>
    public CodedMainsSceneDevice(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports the single bank this feature touches: the same AddressTable entry 6 that every read
    /// and write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)AddressTable.Get(6) };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        // Reads one byte at the enabled-flag offset; readCfg receives the reply.
        this.ReadMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(5), (byte)1, readCfg, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The flag is stored as 1 for enabled and 0 for disabled, the same mapping readCfg uses
        // when decoding.
        byte value = (byte)(enabled ? 1 : 0);
        // Writes are bracketed by an unlock before and a lock after, the order used by every Apply
        // method here.
        this.UnlockMemoryBank((ushort)AddressTable.Get(6), node);
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(5), new byte[1] { value }, node);
        this.LockMemoryBank((ushort)AddressTable.Get(6), node);
    }

    protected override void ReadOverrideState(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(7), (byte)1, readOverride, node);
    }

    protected override void ApplyOverrideState(bool isOverridden, NetworkNode node)
    {
        // The stored override byte is inverted: isOverridden true writes 0, and false writes 1.
        // readOverride reverses this, so a stored 0 reads back as true.
        byte value = (byte)(isOverridden ? 0 : 1);
        this.UnlockMemoryBank((ushort)AddressTable.Get(6), node);
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(7), new byte[1] { value }, node);
        this.LockMemoryBank((ushort)AddressTable.Get(6), node);
    }

    protected override void ReadFadeTimeState(NetworkNode node)
    {
        // Reads a block of settings in one request, starting at the fade-time offset with a length
        // from AddressTable entry 9; readFadeTime splits the reply into its fields.
        this.ReadMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(8), (byte)AddressTable.Get(9), readFadeTime, node);
    }

    protected override void ApplyValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // Unlocks once, then runs all seventeen single-byte writes, then locks once, instead of
        // locking around each write. The dictionary must hold every key used below, since a
        // missing key makes the indexer throw KeyNotFoundException before the remaining writes
        // run.
        this.UnlockMemoryBank((ushort)AddressTable.Get(6), node);
        SetFadeTime(values[Utility.FeatureSet.CodedMains.FadeTime], node);
        SetFastFadeTime(values[Utility.FeatureSet.CodedMains.FastFadeTime], node);
        SetFallbackDetectionTime(values[Utility.FeatureSet.CodedMains.FallbackDetectionTime], node);
        SetPowerOnLevel(values[Utility.FeatureSet.CodedMains.PowerOnLevel], node);
        // Each scene value goes to its own offset, passed in as the address argument of
        // SetSceneAddress.
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene0], (byte)AddressTable.Get(10), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene1], (byte)AddressTable.Get(11), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene2], (byte)AddressTable.Get(12), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene3], (byte)AddressTable.Get(13), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene4], (byte)AddressTable.Get(14), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene5], (byte)AddressTable.Get(15), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene6], (byte)AddressTable.Get(16), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene7], (byte)AddressTable.Get(9), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene8], (byte)AddressTable.Get(17), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene9], (byte)AddressTable.Get(18), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene10], (byte)AddressTable.Get(19), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene11], (byte)AddressTable.Get(20), node);
        SetSceneAddress(values[Utility.FeatureSet.CodedMains.Scene12], (byte)AddressTable.Get(21), node);
        // Relocks the bank only after the last scene write.
        this.LockMemoryBank((ushort)AddressTable.Get(6), node);
    }

    private void SetFadeTime(byte fadeTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(8), new byte[1] { fadeTime }, node);
    }

    private void SetFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(22), new byte[1] { fastFadeTime }, node);
    }

    private void SetFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(23), new byte[1] { fallbackDetectionTime }, node);
    }

    private void SetPowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)AddressTable.Get(6), (byte)AddressTable.Get(24), new byte[1] { dimPercentage }, node);
    }

    /// <summary>
    /// Writes one byte at the given offset, so the caller chooses which scene slot is written. It
    /// does not unlock or lock the bank, so it relies on ApplyValues having unlocked it.
    /// </summary>
    private void SetSceneAddress(byte dimPercentage, byte address, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)AddressTable.Get(6), address, new byte[1] { dimPercentage }, node);
    }

    /// <summary>
    /// called when the enabled status has been read
    /// </summary>
    /// <param name="message"></param>
    private void readCfg(CommunicationMessage message)
    {
        // Any byte other than 1 decodes as false. A row is appended rather than replaced, so
        // repeated reads add rows to the table.
        this.FeatureData[Utility.FeatureSet.CodedMains.Enabled].Rows.Add(new object[] { message.Data[0] == 1 });
    }

    /// <summary>
    /// When override status has been read
    /// </summary>
    /// <param name="message"></param>
    private void readOverride(CommunicationMessage message)
    {
        // A stored 0 means overridden, which matches the inverted byte that ApplyOverrideState
        // writes.
        this.FeatureData[Utility.FeatureSet.CodedMains.Override].Rows.Add(new object[] { message.Data[0] == 0 });
    }

    private void readFadeTime(CommunicationMessage message)
    {
        // The reply indexes are positions within the block read by ReadFadeTimeState, not bank
        // offsets. Fade time is the first byte and fast fade time the second.
        this.FeatureData[Utility.FeatureSet.CodedMains.FadeTime].Rows.Add(new object[] { message.Data[0] });
        this.FeatureData[Utility.FeatureSet.CodedMains.FastFadeTime].Rows.Add(new object[] { message.Data[1] });
        // The remaining fields sit at positions taken from AddressTable. The reply must be at
        // least as long as the largest of these positions plus one, or indexing Data throws.
        this.FeatureData[Utility.FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(new object[] { message.Data[AddressTable.Get(4)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.PowerOnLevel].Rows.Add(new object[] { message.Data[AddressTable.Get(25)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene0].Rows.Add(new object[] { message.Data[AddressTable.Get(5)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene1].Rows.Add(new object[] { message.Data[AddressTable.Get(7)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene2].Rows.Add(new object[] { message.Data[AddressTable.Get(8)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene3].Rows.Add(new object[] { message.Data[AddressTable.Get(22)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene4].Rows.Add(new object[] { message.Data[AddressTable.Get(23)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene5].Rows.Add(new object[] { message.Data[AddressTable.Get(24)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene6].Rows.Add(new object[] { message.Data[AddressTable.Get(10)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene7].Rows.Add(new object[] { message.Data[AddressTable.Get(11)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene8].Rows.Add(new object[] { message.Data[AddressTable.Get(12)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene9].Rows.Add(new object[] { message.Data[AddressTable.Get(13)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene10].Rows.Add(new object[] { message.Data[AddressTable.Get(14)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene11].Rows.Add(new object[] { message.Data[AddressTable.Get(15)] });
        this.FeatureData[Utility.FeatureSet.CodedMains.Scene12].Rows.Add(new object[] { message.Data[AddressTable.Get(16)] });
    }
}
