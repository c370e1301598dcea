/*
 * Maps a coded-mains feature onto one memory bank of a network node. Each write is wrapped in an
 * unlock, write and lock of that bank. Each read passes a callback that appends the decoded value
 * as a row to a FeatureData table keyed by a FeatureSet.CodedMains name. Enabled and override each
 * use one byte at its own address. Fade time, fast fade time, fallback detection time, power-on
 * level and thirteen scene levels are written one byte at a time but read back in one block that
 * starts at the fade-time address, and the read callback depends on fixed offsets within that
 * block.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using static MemoryBanks.CodedMainDriver;

/// <summary>
/// Reports the coded-main bank as the only bank it uses and reads and writes the feature values
/// there.
/// </summary>
internal class CodedMainsDevice : MemoryBankDevice
{
    public CodedMainsDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {CodedMainMemoryBank};
    }

    /// <summary>
    /// Stores 1 for enabled and 0 for disabled at the configuration address. The bank is unlocked
    /// before the write and locked after it, the same order the other setters follow.
    /// </summary>
    protected override void EnabledSet(bool enabled, NetworkNode node)
    {
        var data = enabled ? (byte)1 : (byte)0;

        UnlockMemoryBank(CodedMainMemoryBank, node);
        WriteMemoryBank(CodedMainMemoryBank, _configurationMemoryAddress, ByteArray(data), node);
        LockMemoryBank(CodedMainMemoryBank, node);
    }

    protected override void EnabledGet(NetworkNode node)
    {
        // Reads one byte, and the private EnabledGet overload receives the reply as its callback.
        ReadMemoryBank(CodedMainMemoryBank, _configurationMemoryAddress, 1, EnabledGet, node);
    }

    /// <summary>
    /// Adds true only when the byte equals 1, so any other value, for example 2, reads as disabled.
    /// </summary>
    private void EnabledGet(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[0] == 1);
    }

    /// <summary>
    /// Override is stored inverted: overridden writes 0, and not overridden writes 1.
    /// </summary>
    protected override void OverrideSet(bool isOverridden, NetworkNode node)
    {
        var data = isOverridden ? (byte)0 : (byte)1;

        UnlockMemoryBank(CodedMainMemoryBank, node);
        WriteMemoryBank(CodedMainMemoryBank, _resolutionMgmtAddress2, ByteArray(data), node);
        LockMemoryBank(CodedMainMemoryBank, node);
    }

    protected override void OverrideGet(NetworkNode node)
    {
        ReadMemoryBank(CodedMainMemoryBank, _resolutionMgmtAddress2, 1, OverrideGet, node);
    }

    private void OverrideGet(CommunicationMessage message)
    {
        // Follows the inverted encoding: a byte of 0 reads as overridden, and any other value
        // reads as not overridden.
        FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[0] == 0);
    }

    protected override void FadeTimeGet(NetworkNode node)
    {
        // One read fetches CodedMainSettingsLength bytes starting at the fade-time address. The
        // FadeTimeGet callback indexes into this block up to offset 25.
        ReadMemoryBank(CodedMainMemoryBank, CodedMainFeatures[FeatureSet.CodedMains.FadeTime].SceneByte, CodedMainSettingsLength, FadeTimeGet, node);
    }

    /// <summary>
    /// Unlocks once, writes each value with its own one-byte write, then locks. values must hold
    /// every key looked up below, or the dictionary indexer throws KeyNotFoundException partway
    /// through the writes.
    /// </summary>
    protected override void FadeTimeSet(Dictionary<string,byte> values, NetworkNode node)
    {
        // Only the SceneByte address of Scene0's entry is used, in the first scene write below.
        var configurationParameter = CodedMainFeatures[FeatureSet.CodedMains.Scene0];
        UnlockMemoryBank(CodedMainMemoryBank, node);

        FadeTimeSet(values[FeatureSet.CodedMains.FadeTime], node);
        FastFadeTimeSet(values[FeatureSet.CodedMains.FastFadeTime], node);
        FallbackDetectionTimeSet(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        PowerOnLevelSet(values[FeatureSet.CodedMains.PowerOnLevel], node);

        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene0], configurationParameter.SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene1], CodedMainFeatures[FeatureSet.CodedMains.Scene1].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene2], CodedMainFeatures[FeatureSet.CodedMains.Scene2].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene3], CodedMainFeatures[FeatureSet.CodedMains.Scene3].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene4], CodedMainFeatures[FeatureSet.CodedMains.Scene4].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene5], CodedMainFeatures[FeatureSet.CodedMains.Scene5].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene6], CodedMainFeatures[FeatureSet.CodedMains.Scene6].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene7], CodedMainFeatures[FeatureSet.CodedMains.Scene7].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene8], CodedMainFeatures[FeatureSet.CodedMains.Scene8].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene9], CodedMainFeatures[FeatureSet.CodedMains.Scene9].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene10], CodedMainFeatures[FeatureSet.CodedMains.Scene10].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene11], CodedMainFeatures[FeatureSet.CodedMains.Scene11].SceneByte, node);
        WriteCodedMainScene(values[FeatureSet.CodedMains.Scene12], CodedMainFeatures[FeatureSet.CodedMains.Scene12].SceneByte, node);

        LockMemoryBank(CodedMainMemoryBank, node);
    }

    /// <summary>
    /// Like the helpers after it, this writes one byte at its feature's SceneByte address without
    /// unlocking or locking, so it belongs between a caller's unlock and lock.
    /// </summary>
    private void FadeTimeSet(byte fadeTime, NetworkNode node)
    {
        var configurationParameter = CodedMainFeatures[FeatureSet.CodedMains.FadeTime];

        WriteMemoryBank(CodedMainMemoryBank, configurationParameter.SceneByte, ByteArray(fadeTime), node);
    }

    private void FastFadeTimeSet(byte fastFadeTime, NetworkNode node)
    {
        var configurationParameter = CodedMainFeatures[FeatureSet.CodedMains.FastFadeTime];

        WriteMemoryBank(CodedMainMemoryBank, configurationParameter.SceneByte, ByteArray(fastFadeTime), node);
    }

    private void FallbackDetectionTimeSet(byte fallbackDetectionTime, NetworkNode node)
    {
        var configurationParameter = CodedMainFeatures[FeatureSet.CodedMains.FallbackDetectionTime];

        WriteMemoryBank(CodedMainMemoryBank, configurationParameter.SceneByte, ByteArray(fallbackDetectionTime), node);
    }

    private void PowerOnLevelSet(byte dimPercentage, NetworkNode node)
    {
        var configurationParameter = CodedMainFeatures[FeatureSet.CodedMains.PowerOnLevel];

        WriteMemoryBank(CodedMainMemoryBank, configurationParameter.SceneByte, ByteArray(dimPercentage), node);
    }

    /// <summary>
    /// address is the offset within the bank, and dimPercentage is written as a single byte.
    /// </summary>
    private void WriteCodedMainScene(byte dimPercentage, byte address, NetworkNode node)
    {
        var configurationParameter = CodedMainMemoryBank;

        WriteMemoryBank(configurationParameter, address, ByteArray(dimPercentage), node);
    }

    /// <summary>
    /// Offsets count from the fade-time address read by FadeTimeGet(node). For example, fallback
    /// detection time is at 4, scenes 0 to 2 at 5, 7 and 8, scenes 6 to 12 at 10 to 16, scenes 3 to
    /// 5 at 22 to 24 and power-on level at 25. Each value is appended as a new row.
    /// </summary>
    private void FadeTimeGet(CommunicationMessage message)
    {
        var bytes = message.Data;
        FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(bytes[0]);
        FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(bytes[1]);
        FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(bytes[4]);
        FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(bytes[25]);
        FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(bytes[5]);
        FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(bytes[7]);
        FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(bytes[8]);
        FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(bytes[22]);
        FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(bytes[23]);
        FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(bytes[24]);
        FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(bytes[10]);
        FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(bytes[11]);
        FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(bytes[12]);
        FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(bytes[13]);
        FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(bytes[14]);
        FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(bytes[15]);
        FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(bytes[16]);
    }
}
