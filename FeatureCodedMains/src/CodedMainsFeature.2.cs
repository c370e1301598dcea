/*
 * Reads and writes coded-mains settings that live in one device memory bank, nd(6), through the
 * MemoryBankFeature base class. Reads call ReadMemoryBank with a callback, and the callback turns
 * the reply bytes into rows in FeatureData. Writes build one-byte buffers and pass them to
 * WriteMemoryBank. Every write path unlocks the bank before writing and locks it afterwards.
 * SetData does this once around a whole batch, so the private Write helpers depend on their caller
 * having unlocked the bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CodedMainsFeature : MemoryBankFeature
{
    #region Public Methods and Operators

    public CodedMainsFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports nd(6) as the only bank, which matches the bank used by every read and write below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantProvider.nd(6) };
    }

    #endregion

    #region Methods

    protected override void ReadPowerOnLevel(NetworkNode node)
    {
        // Reads nd(1) bytes at offset nd(5), and GetEnabledStatus records the reply as the Enabled
        // flag.
        ReadMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(5), (byte)ConstantProvider.nd(1), enabledMessage => GetEnabledStatus(enabledMessage), node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // Enabled is stored as nd(1) and disabled as nd(0). GetEnabledStatus reads back true only
        // for nd(1), so any other byte in the device reads as disabled.
        byte enabledValue = (byte)(enabled ? ConstantProvider.nd(1) : ConstantProvider.nd(0));

        // The single byte at offset nd(5) is written between this unlock and the matching lock
        // below.
        UnlockMemoryBank((ushort)ConstantProvider.nd(6), node);

        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = enabledValue;
        this.WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(5), data, node);

        LockMemoryBank((ushort)ConstantProvider.nd(6), node);
    }

    protected override void ReadOverride(NetworkNode node)
    {
        // Reads the one-byte override flag at offset nd(7).
        ReadMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(7), (byte)ConstantProvider.nd(1), enabledMessage => GetPowerOnLevelOverriddenStatus(enabledMessage), node);
    }

    protected override void WriteOverride(bool isOverridden, NetworkNode node)
    {
        // The encoding is inverted: overridden writes nd(0) and not overridden writes nd(1).
        // GetPowerOnLevelOverriddenStatus mirrors this and reports true only when the byte equals
        // nd(0).
        byte overrideValue = (byte)(isOverridden ? ConstantProvider.nd(0) : ConstantProvider.nd(1));

        UnlockMemoryBank((ushort)ConstantProvider.nd(6), node);

        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = overrideValue;
        this.WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(7), data, node);

        LockMemoryBank((ushort)ConstantProvider.nd(6), node);
    }

    protected override void ReadFadeTime(NetworkNode node)
    {
        // Reads one block of nd(9) bytes starting at offset nd(8), so GetFeatureValues can fill
        // the fade, fallback, power-on and scene values from a single reply.
        ReadMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(8), (byte)ConstantProvider.nd(9), dataMessage => GetFeatureValues(dataMessage), node);
    }

    protected override void SetData(Dictionary<string, byte> values, NetworkNode node)
    {
        // Unlocks once for the whole batch. The helpers below write without unlocking, so this
        // call must come before them and the lock at the end must come after them.
        UnlockMemoryBank((ushort)ConstantProvider.nd(6), node);

        // Each value is fetched with the dictionary indexer, so a missing key throws
        // KeyNotFoundException and none of the later writes are sent.
        WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);

        WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);

        WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);

        WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);

        // Scene offsets are passed explicitly rather than computed, and Scene7 uses nd(9) while
        // the others follow their own nd indexes. Keep each scene-to-offset pairing intact when
        // editing.
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene0], (byte)ConstantProvider.nd(10), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene1], (byte)ConstantProvider.nd(11), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene2], (byte)ConstantProvider.nd(12), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene3], (byte)ConstantProvider.nd(13), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene4], (byte)ConstantProvider.nd(14), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene5], (byte)ConstantProvider.nd(15), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene6], (byte)ConstantProvider.nd(16), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene7], (byte)ConstantProvider.nd(9), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene8], (byte)ConstantProvider.nd(17), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene9], (byte)ConstantProvider.nd(18), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene10], (byte)ConstantProvider.nd(19), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene11], (byte)ConstantProvider.nd(20), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene12], (byte)ConstantProvider.nd(21), node);
        // Lock data
        LockMemoryBank((ushort)ConstantProvider.nd(6), node);
    }

    /// <summary>
    /// Writes a single byte at offset nd(8) with no unlock or lock of its own, so it is meant to
    /// run only inside SetData's unlocked span.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = fadeTime;
        WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(8), data, node);
    }

    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = fastFadeTime;
        WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(22), data, node);
    }

    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = fallbackDetectionTime;
        WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(23), data, node);
    }

    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)ConstantProvider.nd(6), (byte)ConstantProvider.nd(24), data, node);
    }

    /// <summary>
    /// Writes one byte at an offset in bank nd(6) chosen by the caller. SetData supplies a separate
    /// offset for each scene.
    /// </summary>
    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.nd(1)];
        data[ConstantProvider.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)ConstantProvider.nd(6), address, data, node);
    }

    private void GetEnabledStatus(CommunicationMessage message)
    {
        // Adds one row to the Enabled table, true only when the first reply byte equals nd(1).
        this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[ConstantProvider.nd(0)] == ConstantProvider.nd(1));
    }

    private void GetPowerOnLevelOverriddenStatus(CommunicationMessage message)
    {
        this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[ConstantProvider.nd(0)] == ConstantProvider.nd(0));
    }

    /// <summary>
    /// The Data indexes here are positions inside the block read from offset nd(8), not bank
    /// offsets, so they differ from the offsets used for writing. The reply must hold enough bytes,
    /// because indexing past its end throws.
    /// </summary>
    private void GetFeatureValues(CommunicationMessage message)
    {
        this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[ConstantProvider.nd(0)]);
        this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[ConstantProvider.nd(1)]);
        this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[ConstantProvider.nd(4)]);
        this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[ConstantProvider.nd(25)]);

        // Scene bytes start at reply position nd(5), and each value becomes one new row in its own
        // FeatureData table.
        this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[ConstantProvider.nd(5)]);
        this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[ConstantProvider.nd(7)]);
        this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[ConstantProvider.nd(8)]);
        this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[ConstantProvider.nd(22)]);
        this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[ConstantProvider.nd(23)]);
        this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[ConstantProvider.nd(24)]);
        this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[ConstantProvider.nd(10)]);
        this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[ConstantProvider.nd(11)]);
        this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[ConstantProvider.nd(12)]);
        this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[ConstantProvider.nd(13)]);
        this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[ConstantProvider.nd(14)]);
        this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[ConstantProvider.nd(15)]);
        this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[ConstantProvider.nd(16)]);
    }
    #endregion
}
