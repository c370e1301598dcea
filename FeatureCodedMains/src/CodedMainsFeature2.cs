/*
 * Reads and writes a node's coded-mains settings, all kept in one memory bank, through the read,
 * write, unlock and lock helpers of the CodedMainsFeature base class. Each read passes a callback
 * to ReadMemoryBank, and the callback decodes the reply bytes into rows of the matching
 * FeatureData table. Each write that changes settings unlocks the bank, writes single bytes at
 * fixed addresses and then locks it again. The override flag is stored inverted, and its read and
 * write methods both apply the inversion.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;
using CommunicationMessage = CommLayerInterface.CommunicationMessage;

/// <summary>
/// Supplies the bank, the addresses and the byte layout for the overrides that CodedMainsFeature
/// calls.
/// </summary>
internal class CodedMainsFeature2 : CodedMainsFeature {
    public CodedMainsFeature2(ICommunicationManager commManager)
        : base(commManager) {
    }

    /// <summary>
    /// Lists only the bank given by Bits.nd(6), which every read and write in this class uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)Bits.nd(6) };
    }

    /// <summary>
    /// Reads one byte at the enabled address and hands the reply to ReadEnabled.
    /// </summary>
    protected override void ReadEnabledState(NetworkNode node) {
        ReadMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(5), (byte)Bits.nd(1), ReadEnabled, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node) {
        var on = enabled;
        // Uses the same pair of values that ReadEnabled compares against, so a written flag reads
        // back unchanged.
        var memoryValue = (byte)(on ? Bits.nd(1) : Bits.nd(0));

        var lockReg = (ushort)Bits.nd(6);
        var address = (byte)Bits.nd(5);

        // The write sits between unlock and lock. The helpers below never unlock the bank
        // themselves.
        UnlockMemoryBank(lockReg, node);
        WriteMemoryBank(lockReg, address, new[] { memoryValue }, node);
        LockMemoryBank(lockReg, node);
    }
    protected override void ReadOverrideState(NetworkNode node) {

        // Reads one byte at the override address and hands the reply to ReadOverride.
        ReadMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(7), (byte)Bits.nd(1), ReadOverride, node);
    }
    protected override void WriteOverrideState(bool isOverridden, NetworkNode node) {

        var on = isOverridden;
        // Inverted: an overridden node gets Bits.nd(0), and ReadOverride treats Bits.nd(0) as
        // overridden.
        var memoryValue = (byte)(on ? Bits.nd(0) : Bits.nd(1));

        var lockReg = (ushort)Bits.nd(6);
        var address = (byte)Bits.nd(7);

        UnlockMemoryBank(lockReg, node);
        WriteMemoryBank(lockReg, address, new[] { memoryValue }, node);
        LockMemoryBank(lockReg, node);
    }

    protected override void ReadValues(NetworkNode node) {
        // Reads one block of Bits.nd(9) bytes, starting at the fade time address. ReadCodedMains
        // splits the block by index.
        ReadMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(8), (byte)Bits.nd(9), ReadCodedMains, node);
    }


    #region Setters

    /// <summary>
    /// Every FeatureSet.CodedMains key indexed below must be present in values, or the dictionary
    /// indexer throws KeyNotFoundException.
    /// </summary>
    protected override void WriteValues(Dictionary<string, byte> values, NetworkNode node) {
        UnlockMemoryBank((ushort)Bits.nd(6), node);
        /// Scene values
        {
            SendSetFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
            SendSetFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
            SendSetFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
            SendWritePowerOnSceneLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
            // Each scene's write address is set here, while ReadCodedMains reads the scene back by
            // its own reply index. Moving a scene means changing both places.
            WriteScene(values[FeatureSet.CodedMains.Scene0], (byte)Bits.nd(10), node);
            WriteScene(values[FeatureSet.CodedMains.Scene1], (byte)Bits.nd(11), node);
            WriteScene(values[FeatureSet.CodedMains.Scene2], (byte)Bits.nd(12), node);
            WriteScene(values[FeatureSet.CodedMains.Scene3], (byte)Bits.nd(13), node);
            WriteScene(values[FeatureSet.CodedMains.Scene4], (byte)Bits.nd(14), node);
            WriteScene(values[FeatureSet.CodedMains.Scene5], (byte)Bits.nd(15), node);
            WriteScene(values[FeatureSet.CodedMains.Scene6], (byte)Bits.nd(16), node);
            WriteScene(values[FeatureSet.CodedMains.Scene7], (byte)Bits.nd(9), node);
            WriteScene(values[FeatureSet.CodedMains.Scene8], (byte)Bits.nd(17), node);
            WriteScene(values[FeatureSet.CodedMains.Scene9], (byte)Bits.nd(18), node);
            WriteScene(values[FeatureSet.CodedMains.Scene10], (byte)Bits.nd(19), node);
            WriteScene(values[FeatureSet.CodedMains.Scene11], (byte)Bits.nd(20), node);
            WriteScene(values[FeatureSet.CodedMains.Scene12], (byte)Bits.nd(21), node);
            // Locks the bank only after all four timing values and all thirteen scenes have been
            // written.
            LockMemoryBank((ushort)Bits.nd(6), node);

        }
    }

    #region Helpers

    /// <summary>
    /// Each helper writes one byte at a fixed address and assumes the caller has already unlocked
    /// the bank.
    /// </summary>
    private void SendSetFadeTime(byte fadeTime, NetworkNode node) {
        WriteMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(8), new[] { fadeTime }, node);
    }

    private void SendSetFastFadeTime(byte fastFadeTime, NetworkNode node) {
        WriteMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(22), new[] { fastFadeTime }, node);
    }

    private void SendSetFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node) {
        WriteMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(23), new[] { fallbackDetectionTime }, node);
    }

    private void SendWritePowerOnSceneLevel(byte dimPercentage, NetworkNode node) {
        WriteMemoryBank((ushort)Bits.nd(6), (byte)Bits.nd(24), new[] { dimPercentage }, node);
    }

    /// <summary>
    /// Unlike the helpers above, this one takes the address from the caller, and WriteValues passes
    /// a separate address for each scene.
    /// </summary>
    private void WriteScene(byte dimPercentage, byte address, NetworkNode node) {
        WriteMemoryBank((ushort)Bits.nd(6), address, new[] { dimPercentage }, node);
    }
    #endregion

    private void ReadEnabled(CommunicationMessage message) {
        // Reads as enabled only when the byte equals Bits.nd(1). Any other value appends false.
        FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[Bits.nd(0)] == Bits.nd(1));
    }

    private void ReadOverride(CommunicationMessage message) {
        // The reverse of the inverted write: a byte equal to Bits.nd(0) appends true.
        FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[Bits.nd(0)] == Bits.nd(0));
    }

    /// <summary>
    /// Appends each reply byte as a row of its own table. The reply must cover every index used
    /// here, or the array indexer throws.
    /// </summary>
    private void ReadCodedMains(CommunicationMessage message) {
        FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[Bits.nd(0)]);
        FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[Bits.nd(1)]);
        FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[Bits.nd(4)]);
        FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[Bits.nd(25)]);
        FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[Bits.nd(5)]);
        FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[Bits.nd(7)]);
        FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[Bits.nd(8)]);
        FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[Bits.nd(22)]);
        FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[Bits.nd(23)]);
        FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[Bits.nd(24)]);
        FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[Bits.nd(10)]);
        FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[Bits.nd(11)]);
        FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[Bits.nd(12)]);
        FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[Bits.nd(13)]);
        FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[Bits.nd(14)]);
        FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[Bits.nd(15)]);
        FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[Bits.nd(16)]);

    }

    #endregion
}
