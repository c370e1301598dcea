/*
 * Reads and writes a node's coded mains settings, all kept in the one memory bank given by
 * ConstantTable.nd(6). Reads are asynchronous: each Read method asks the base class for a byte
 * range and names a callback, and the callback turns the returned bytes into rows of FeatureData.
 * Each write path that unlocks and locks wraps its WriteMemoryBank calls with UnlockMemoryBank
 * before and LockMemoryBank after. The private Write helpers never unlock anything themselves, so
 * they rely on their caller for that.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Provides access to the behaviors for the coded mains feature.
/// </summary>
internal class CodedMainsController : MemoryBankNode
{
    /// <summary>
    /// Holds no state of its own; the communication manager goes to MemoryBankNode, which carries
    /// out the bank reads and writes.
    /// </summary>
    public CodedMainsController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        // Reports the single bank this controller touches, the same nd(6) bank used by every read
        // and write below.
        return new List<ushort>() { (ushort)ConstantTable.nd(6) };
    }

    /// <inheritdoc/>
    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads one byte at the enabled offset; OnEnabledRead decodes it when the reply arrives.
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), (byte)ConstantTable.nd(1), this.OnEnabledRead, node);
    }

    /// <inheritdoc/>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // Encodes true as nd(1) and false as nd(0), the same value OnEnabledRead tests for when
        // decoding.
        byte enabledByte = enabled ? (byte)ConstantTable.nd(1) : (byte)ConstantTable.nd(0);

        // The bank is unlocked first so the write can go through, then locked again once the byte
        // is sent.
        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);

        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), new byte[] { enabledByte }, node);

        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <inheritdoc/>
    protected override void ReadOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), (byte)ConstantTable.nd(1), this.OnOverrideRead, node);
    }

    /// <inheritdoc/>
    protected override void WriteOverride(bool isOverridden, NetworkNode node)
    {
        // The override flag is stored inverted: overridden is written as nd(0) and not overridden
        // as nd(1), and OnOverrideRead reverses this by testing for nd(0).
        byte overrideByte = isOverridden ? (byte)ConstantTable.nd(0) : (byte)ConstantTable.nd(1);

        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);

        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), new byte[] { overrideByte }, node);

        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <inheritdoc/>
    protected override void ReadFadeTime(NetworkNode node)
    {
        // One read fetches nd(9) bytes starting at the fade time offset, a block that
        // OnSettingsRead splits into fade times, fallback detection time, power on level and the
        // thirteen scene levels.
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), (byte)ConstantTable.nd(9), this.OnSettingsRead, node);
    }

    /// <inheritdoc/>
    protected override void __n5af0acca57065538ce20fc86(Dictionary<string, byte> values, NetworkNode node)
    {
        // Unlocks once, writes every setting one byte at a time, then locks once. Every key used
        // below must be in values, because the Dictionary indexer throws KeyNotFoundException for
        // a missing key.
        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);

        WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
        WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
        WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
        // Each scene passes its own address to WriteSceneLevel. These addresses are set here,
        // apart from the Data indices OnSettingsRead uses for the same scenes, so moving a scene
        // means changing both places.
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene0], (byte)ConstantTable.nd(10), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene1], (byte)ConstantTable.nd(11), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene2], (byte)ConstantTable.nd(12), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene3], (byte)ConstantTable.nd(13), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene4], (byte)ConstantTable.nd(14), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene5], (byte)ConstantTable.nd(15), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene6], (byte)ConstantTable.nd(16), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene7], (byte)ConstantTable.nd(9), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene8], (byte)ConstantTable.nd(17), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene9], (byte)ConstantTable.nd(18), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene10], (byte)ConstantTable.nd(19), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene11], (byte)ConstantTable.nd(20), node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene12], (byte)ConstantTable.nd(21), node);

        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <summary>
    /// Writes without unlocking, so it depends on being called between the unlock and lock in
    /// __n5af0acca57065538ce20fc86.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), new byte[] { fadeTime }, node);
    }

    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(22), new byte[] { fastFadeTime }, node);
    }

    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(23), new byte[] { fallbackDetectionTime }, node);
    }

    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(24), new byte[] { dimPercentage }, node);
    }

    /// <summary>
    /// Shared by all thirteen scenes. The caller supplies the byte address, and like the other
    /// helpers it assumes the bank is already unlocked.
    /// </summary>
    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkNode node)
    {
        WriteMemoryBank((ushort)ConstantTable.nd(6), address, new byte[] { dimPercentage }, node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        // Only a first byte equal to nd(1) counts as enabled; any other value reads as disabled.
        // Each reply adds a new row and keeps any earlier ones.
        this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[ConstantTable.nd(0)] == ConstantTable.nd(1));
    }

    private void OnOverrideRead(CommunicationMessage message)
    {
        // The reverse of the enabled test: a byte equal to nd(0) means overridden, and any other
        // value means not overridden.
        this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[ConstantTable.nd(0)] == ConstantTable.nd(0));
    }

    private void OnSettingsRead(CommunicationMessage message)
    {
        // The indices are positions within the block returned for ReadFadeTime. Each reply adds
        // one row to each of the seventeen feature tables.
        this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[ConstantTable.nd(0)]);
        this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[ConstantTable.nd(1)]);
        this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[ConstantTable.nd(4)]);
        this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[ConstantTable.nd(25)]);
        this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[ConstantTable.nd(5)]);
        this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[ConstantTable.nd(7)]);
        this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[ConstantTable.nd(8)]);
        this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[ConstantTable.nd(22)]);
        this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[ConstantTable.nd(23)]);
        this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[ConstantTable.nd(24)]);
        this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[ConstantTable.nd(10)]);
        this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[ConstantTable.nd(11)]);
        this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[ConstantTable.nd(12)]);
        this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[ConstantTable.nd(13)]);
        this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[ConstantTable.nd(14)]);
        this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[ConstantTable.nd(15)]);
        this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[ConstantTable.nd(16)]);
    }
}
