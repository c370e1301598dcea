/*
 * Reads and writes a device's enabled flag, override flag, fade times, power-on level and thirteen
 * scene levels, all stored as single bytes in memory bank 6. Each Read method asks for a range of
 * the bank and hands the reply to a callback, which adds one row per setting to the matching
 * FeatureData table. Each write is wrapped so that UnlockMemoryBank runs before the bytes are
 * written and LockMemoryBank runs after. Byte offsets are fixed constants, and the write offsets
 * must match the positions the read callbacks take from the reply.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// The base class calls the Read and Apply overrides; this class supplies only the bank layout and
/// how the bytes are coded.
/// </summary>
internal class SceneSettingsDevice : MemoryBankAccessor
{

    public SceneSettingsDevice(ICommunicationManager commManager) : base(commManager) { }


    /// <summary>
    /// Only bank 6 is listed because every read and write here targets that bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 6 };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // The byte at offset 5 holds the enabled flag, read as a single byte.
        this.ReadMemoryBank(6, 5, 1, OnEnabledRead, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        var on = enabled;
        // The enabled flag is stored directly: true is written as 1, false as 0.
        var value = (byte)(on ? 1 : 0);
        this.UnlockMemoryBank((ushort)(6), node);
        this.WriteMemoryBank((ushort)(6), (byte)(5), new byte[(int)(1)] { value }, node);
        this.LockMemoryBank((ushort)(6), node);
    }

    protected override void ReadOverrideFlag(NetworkNode node)
    {
        this.ReadMemoryBank(6, 7, 1, OnOverrideRead, node);
    }

    protected override void ApplyOverrideState(bool isOverridden, NetworkNode node)
    {
        var on = isOverridden;
        // The override byte is inverted: overridden is written as 0 and not overridden as 1,
        // matching how OnOverrideRead decodes it.
        var value = (byte)(on ? 0 : 1);
        this.UnlockMemoryBank((ushort)(6), node);
        this.WriteMemoryBank((ushort)(6), (byte)(7), new byte[(int)(1)] { value }, node);
        this.LockMemoryBank((ushort)(6), node);
    }

    /// <summary>
    /// The 17 bytes cover offsets 8 to 24, so reply index i is bank offset 8 + i.
    /// </summary>
    protected override void ReadFadeTime(NetworkNode node)
    {
        // Reads 17 bytes starting at offset 8. The reply is handled by OnSettingsRead.
        this.ReadMemoryBank(6, 8, 17, OnSettingsRead, node);
    }

    protected override void ApplySettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // A single unlock and lock pair covers all seventeen writes. Every FeatureSet.CodedMains
        // key used below must be in values, or the dictionary indexer throws KeyNotFoundException
        // partway through.
        this.UnlockMemoryBank(6, node);

        WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
        WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
        WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene0], 10, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene1], 11, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene2], 12, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene3], 13, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene4], 14, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene5], 15, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene6], 16, node);
        // Scene7 is stored at offset 9, between the fade time at 8 and Scene0 at 10, not after
        // Scene6 at 16.
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene7], 9, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene8], 17, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene9], 18, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene10], 19, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene11], 20, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene12], 21, node);

        this.LockMemoryBank((ushort)(6), node);
    }

    private void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)(6), (byte)(8), new byte[(int)(1)] { fadeTime }, node);
    }

    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)(6), (byte)(22), new byte[(int)(1)] { fastFadeTime }, node);
    }

    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)(6), (byte)(23), new byte[(int)(1)] { fallbackDetectionTime }, node);
    }

    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)(6), (byte)(24), new byte[(int)(1)] { dimPercentage }, node);
    }

    /// <summary>
    /// The address parameter is the byte offset within bank 6. It is not a device or network
    /// address.
    /// </summary>
    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)(6), (byte)(address), new byte[(int)(1)] { dimPercentage }, node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        // A stored byte of 1 reads as true; any other value reads as false.
        this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(new object[] { message.Data[0] == 1 });
    }

    private void OnOverrideRead(CommunicationMessage message)
    {
        // The decoding is inverted: 0 means overridden, and any other value means not overridden.
        this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(new object[] { message.Data[0] == 0 });
    }

    private void OnSettingsRead(CommunicationMessage message)
    {
        // Data[i] is bank offset 8 + i. For example, Data[1] is offset 9 (Scene7), Data[2] is
        // offset 10 (Scene0) and Data[14] is offset 22 (fast fade time).
        this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(new object[] { (byte)message.Data[0] });
        // The last three settings sit after the scenes, at offsets 22, 23 and 24, which are reply
        // indices 14, 15 and 16.
        this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(new object[] { message.Data[14] });
        this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(new object[] { message.Data[15] });
        this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(new object[] { message.Data[16] });
        this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(new object[] { message.Data[2] });
        this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(new object[] { message.Data[3] });
        this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(new object[] { message.Data[4] });
        this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(new object[] { message.Data[5] });
        this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(new object[] { message.Data[6] });
        this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(new object[] { message.Data[7] });
        this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(new object[] { message.Data[8] });
        this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(new object[] { message.Data[1] });
        this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(new object[] { message.Data[9] });
        this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(new object[] { message.Data[10] });
        this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(new object[] { message.Data[11] });
        this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(new object[] { message.Data[12] });
        this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(new object[] { message.Data[13] });
    }
}
