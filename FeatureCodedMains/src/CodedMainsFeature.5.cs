/*
 * Reads and writes a node's coded-mains settings held in memory bank 0x15 through the FeatureBase
 * memory-bank helpers. Reads are asynchronous: ReadEnabled and ReadOverrideMode request a byte
 * range, and a callback appends one row per setting to the matching FeatureData table. Writes
 * place one or more single-byte WriteMemoryBank calls between UnlockMemoryBank and LockMemoryBank
 * on the same bank. The enabled flag sits alone at offset 0x05, and the other settings are written
 * one byte each at fixed offsets.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// The class declares no fields; the results of reads live only in the FeatureData tables of the
/// base class.
/// </summary>
internal class CodedMainsFeature : FeatureBase
{
    public CodedMainsFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// Bank 0x15 is the only bank listed, and every read and write in this class uses it.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { (ushort)0x15 };
    }
    protected override void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        // Requests one byte at offset 0x05; OnEnabledRead turns the first byte of the reply into a
        // boolean.
        base.ReadMemoryBank((ushort)0x15, (byte)0x05, (byte)0x01, new System.Action<CommLayerInterface.CommunicationMessage>(OnEnabledRead), node);
    }
    protected override void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // true becomes 0x01 and false becomes 0x00, which matches the == 0x01 test in
        // OnEnabledRead, so a written flag reads back unchanged.
        byte value = (byte)(enabled ? 0x01 : 0x00);
        // The unlock is issued before the write and the lock after it, in that order.
        base.UnlockMemoryBank((ushort)0x15, node);
        base.WriteMemoryBank((ushort)0x15, (byte)0x05, new byte[0x01] { value }, node);
        base.LockMemoryBank((ushort)0x15, node);
    }
    protected override void ReadOverrideMode(NetworkLayout.NetworkNode node)
    {
        // Asks for 0x13 (19) bytes from offset 0x06, so the reply spans offsets 0x06 through 0x18
        // and OnValuesRead unpacks it by index.
        base.ReadMemoryBank((ushort)0x15, (byte)0x06, (byte)0x13, new System.Action<CommLayerInterface.CommunicationMessage>(OnValuesRead), node);
    }
    protected override void WriteValues(System.Collections.Generic.Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // One unlock covers the whole batch; the private writers below do no unlocking themselves
        // and depend on this call and the lock at the end.
        base.UnlockMemoryBank((ushort)0x15, node);
        // Each lookup uses the dictionary indexer, so values must contain every key used here; a
        // missing key throws KeyNotFoundException and the remaining writes are not sent.
        WriteOverrideMode(values[Utility.FeatureSet.CodedMains.Override], node);
        WriteFadeTime(values[Utility.FeatureSet.CodedMains.FadeTime], node);
        WriteFastFadeTime(values[Utility.FeatureSet.CodedMains.FastFadeTime], node);
        WriteFallbackDetectionTime(values[Utility.FeatureSet.CodedMains.FallbackDetectionTime], node);
        WritePowerOnLevel(values[Utility.FeatureSet.CodedMains.PowerOnLevel], node);
        // Scenes 0 to 7 go to consecutive offsets 0x0b to 0x12, scene 8 goes to 0x02, and scenes 9
        // to 12 go to 0x16 to 0x19.
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene0], (byte)0x0b, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene1], (byte)0x0c, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene2], (byte)0x0d, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene3], (byte)0x0e, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene4], (byte)0x0f, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene5], (byte)0x10, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene6], (byte)0x11, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene7], (byte)0x12, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene8], (byte)0x02, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene9], (byte)0x16, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene10], (byte)0x17, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene11], (byte)0x18, node);
        WriteSceneLevel(values[Utility.FeatureSet.CodedMains.Scene12], (byte)0x19, node);
        base.LockMemoryBank((ushort)0x15, node);
    }
    /// <summary>
    /// Sends the single byte to the fixed offset 0x06; the next four writers follow the same
    /// pattern at offsets 0x07 to 0x0a.
    /// </summary>
    private void WriteOverrideMode(byte overrideMode, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, (byte)0x06, new byte[0x01] { overrideMode }, node);
    }
    private void WriteFadeTime(byte fadeTime, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, (byte)0x07, new byte[0x01] { fadeTime }, node);
    }
    private void WriteFastFadeTime(byte fastFadeTime, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, (byte)0x08, new byte[0x01] { fastFadeTime }, node);
    }
    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, (byte)0x09, new byte[0x01] { fallbackDetectionTime }, node);
    }
    private void WritePowerOnLevel(byte dimPercentage, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, (byte)0x0a, new byte[0x01] { dimPercentage }, node);
    }
    /// <summary>
    /// The offset is supplied by the caller, so this one method serves all thirteen scenes.
    /// </summary>
    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkLayout.NetworkNode node)
    {
        base.WriteMemoryBank((ushort)0x15, address, new byte[0x01] { dimPercentage }, node);
    }
    private void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
    {
        // Only a first byte of exactly 0x01 is stored as true; any other value, including 0x00, is
        // stored as false.
        base.FeatureData[Utility.FeatureSet.CodedMains.Enabled].Rows.Add(new object[] { message.Data[0x00] == 0x01 });
    }
    private void OnValuesRead(CommLayerInterface.CommunicationMessage message)
    {
        // Index i of Data holds the byte at offset 0x06 + i of the requested range. Override is
        // stored as a boolean that is true when its byte is 0x00, while the settings below are
        // stored as raw bytes.
        base.FeatureData[Utility.FeatureSet.CodedMains.Override].Rows.Add(new object[] { message.Data[0x00] == 0x00 });
        base.FeatureData[Utility.FeatureSet.CodedMains.FadeTime].Rows.Add(new object[] { message.Data[0x01] });
        base.FeatureData[Utility.FeatureSet.CodedMains.FastFadeTime].Rows.Add(new object[] { message.Data[0x03] });
        base.FeatureData[Utility.FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(new object[] { message.Data[0x04] });
        base.FeatureData[Utility.FeatureSet.CodedMains.PowerOnLevel].Rows.Add(new object[] { message.Data[0x05] });
        // Scene values come from consecutive indices 0x06 to 0x12, the last of which is the final
        // byte of the 19-byte reply.
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene0].Rows.Add(new object[] { message.Data[0x06] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene1].Rows.Add(new object[] { message.Data[0x07] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene2].Rows.Add(new object[] { message.Data[0x08] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene3].Rows.Add(new object[] { message.Data[0x09] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene4].Rows.Add(new object[] { message.Data[0x0a] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene5].Rows.Add(new object[] { message.Data[0x0b] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene6].Rows.Add(new object[] { message.Data[0x0c] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene7].Rows.Add(new object[] { message.Data[0x0d] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene8].Rows.Add(new object[] { message.Data[0x0e] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene9].Rows.Add(new object[] { message.Data[0x0f] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene10].Rows.Add(new object[] { message.Data[0x10] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene11].Rows.Add(new object[] { message.Data[0x11] });
        base.FeatureData[Utility.FeatureSet.CodedMains.Scene12].Rows.Add(new object[] { message.Data[0x12] });
    }
}
