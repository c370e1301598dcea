/*
 * Reads and writes a node's coded mains settings, all held in the one memory bank selected by
 * ValueLookup.nd(6), using the read, write, unlock and lock helpers of MemoryBankLayer. Each Read
 * method passes a callback, and that callback turns the reply's Data bytes into one-column rows
 * appended to the matching FeatureData entry. Each write sends one-byte buffers to fixed addresses
 * in the bank, between an unlock at the start and a lock at the end. The private Write helpers do
 * neither, so they are called only inside __n5af0acca57065538ce20fc86, which wraps the whole batch
 * in one unlock and lock.
 */
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class CodedMainsLayer : MemoryBankLayer {

    #region Public Methods

    public CodedMainsLayer(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Names the single bank this layer uses, and it must match the bank given to every read and
    /// write below, so moving these settings means changing each ValueLookup.nd(6) call together.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)ValueLookup.nd(6) };
    }

    #endregion

    #region Protected Methods

    protected override void ReadEnabledState(NetworkNode node) {
        // Reads at address ValueLookup.nd(5), the same address WriteEnabledState writes, and
        // EnabledRead handles the reply.
        this.ReadMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(5), (byte)ValueLookup.nd(1), this.EnabledRead, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node) {
        var on = enabled;
        // The byte stored for true is the same lookup EnabledRead compares against, so any other
        // byte found on the node reads back as disabled.
        byte reportingEnabled = (byte)(on ? ValueLookup.nd(1) : ValueLookup.nd(0));
        this.UnlockMemoryBank((ushort)ValueLookup.nd(6), node);
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = reportingEnabled;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(5), data, node);
        this.LockMemoryBank((ushort)ValueLookup.nd(6), node);
    }

    protected override void ReadOverrideState(NetworkNode node) {
        this.ReadMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(7), (byte)ValueLookup.nd(1), this.OverrideRead, node);
    }

    protected override void WriteOverrideState(bool isOverridden, NetworkNode node) {
        var on = isOverridden;
        // The mapping is the reverse of WriteEnabledState: overridden stores ValueLookup.nd(0) and
        // not overridden stores ValueLookup.nd(1). OverrideRead applies the same reversal, so a
        // value that is written and then read back comes out unchanged.
        byte overrideValue = (byte)(on ? ValueLookup.nd(0) : ValueLookup.nd(1));
        this.UnlockMemoryBank((ushort)ValueLookup.nd(6), node);
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = overrideValue;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(7), data, node);
        this.LockMemoryBank((ushort)ValueLookup.nd(6), node);
    }

    protected override void ReadFadeTime(NetworkNode node) {
        // One read of length ValueLookup.nd(9) from address ValueLookup.nd(8) fetches the fade
        // time and every other attribute at once, and AttributesRead splits the reply by position.
        this.ReadMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(8), (byte)ValueLookup.nd(9), this.AttributesRead, node);
    }

    /// <summary>
    /// Writes the seventeen attribute values under a single unlock and lock, in the order shown.
    /// Every key listed must be in values, because the dictionary indexer throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(Dictionary<string, byte> values, NetworkNode node) {
        this.UnlockMemoryBank((ushort)ValueLookup.nd(6), node);
        this.WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
        this.WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
        this.WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        this.WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
        // Each scene goes to the bank address given as the second argument. These are not the
        // lookups AttributesRead uses for that scene, because the reply is indexed from the start
        // of the block.
        this.WriteScene(values[FeatureSet.CodedMains.Scene0], (byte)ValueLookup.nd(10), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene1], (byte)ValueLookup.nd(11), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene2], (byte)ValueLookup.nd(12), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene3], (byte)ValueLookup.nd(13), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene4], (byte)ValueLookup.nd(14), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene5], (byte)ValueLookup.nd(15), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene6], (byte)ValueLookup.nd(16), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene7], (byte)ValueLookup.nd(9), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene8], (byte)ValueLookup.nd(17), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene9], (byte)ValueLookup.nd(18), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene10], (byte)ValueLookup.nd(19), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene11], (byte)ValueLookup.nd(20), node);
        this.WriteScene(values[FeatureSet.CodedMains.Scene12], (byte)ValueLookup.nd(21), node);
        this.LockMemoryBank((ushort)ValueLookup.nd(6), node);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Sends one byte to one fixed address and neither unlocks nor locks, so it must run between
    /// UnlockMemoryBank and LockMemoryBank.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkNode node) {
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = fadeTime;
        // Fade time is written at ValueLookup.nd(8), the start of the block ReadFadeTime reads, so
        // AttributesRead finds it at reply index ValueLookup.nd(0).
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(8), data, node);
    }

    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node) {
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = fastFadeTime;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(22), data, node);
    }

    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node) {
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = fallbackDetectionTime;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(23), data, node);
    }

    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node) {
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = dimPercentage;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), (byte)ValueLookup.nd(24), data, node);
    }

    /// <summary>
    /// Unlike the other helpers, the caller supplies the address, so this one method serves all
    /// thirteen scenes.
    /// </summary>
    private void WriteScene(byte dimPercentage, byte address, NetworkNode node) {
        byte[] data = new byte[ValueLookup.nd(1)];
        data[ValueLookup.nd(0)] = dimPercentage;
        this.WriteMemoryBank((ushort)ValueLookup.nd(6), address, data, node);
    }

    private void EnabledRead(CommunicationMessage message) {
        object[] row = new object[ValueLookup.nd(1)];
        // Stores a bool, which is true only when the reply byte matches what WriteEnabledState
        // writes for enabled.
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(0)] == ValueLookup.nd(1);
        this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(row);
    }

    private void OverrideRead(CommunicationMessage message) {
        object[] row = new object[ValueLookup.nd(1)];
        // True only for the ValueLookup.nd(0) byte, matching the reversed mapping in
        // WriteOverrideState.
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(0)] == ValueLookup.nd(0);
        this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(row);
    }

    private void AttributesRead(CommunicationMessage message) {
        // Appends one single-value row to each of seventeen FeatureData entries, all taken from
        // the one block that ReadFadeTime requested.
        object[] row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(0)];
        this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(1)];
        this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(4)];
        this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(25)];
        this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        // Scene values begin at reply position ValueLookup.nd(5). Each index must stay in step
        // with the address that WriteScene uses for the same scene.
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(5)];
        this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(7)];
        this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(8)];
        this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(22)];
        this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(23)];
        this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(24)];
        this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(10)];
        this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(11)];
        this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(12)];
        this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(13)];
        this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(14)];
        this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(15)];
        this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(row);

        row = new object[ValueLookup.nd(1)];
        // Scene12 is the last value taken, and the reply must cover every index used above or
        // indexing Data fails.
        row[ValueLookup.nd(0)] = message.Data[ValueLookup.nd(16)];
        this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(row);
    }

    #endregion
}
