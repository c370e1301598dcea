using CommLayer;
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Defines the <see cref="CodedMainsSync" />
/// </summary>
internal class CodedMainsSync : Feature
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CodedMainsSync"/> class.
    /// </summary>
    /// <param name="commManager">The <see cref="ICommunicationManager"/> channel to communicate with<see cref="Feature"/></param>
    public CodedMainsSync(ICommunicationManager commManager) : base(commManager) { }

    #endregion

    #region MemoryBankOperations

    /// <summary>
    /// Defines a list of <see cref="ushort"/> the memory banks that this feature function uses on the device
    /// </summary>
    /// <returns>Returns a list of ushort </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // List of memory banks we are using in our feature and need access to
        return new List<ushort> { 0xd000 };
    }

    /// <summary>
    /// Defines the method for Reading the current state of the enable codedmains function
    /// </summary>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void RequestEnabledState(NetworkNode node)
    {
        // This is one byte at offset 0x04 of bank 0xd000, the same byte SetEnabledState writes.
        ReadMemoryBank(0xd000, 0x04, 1, OnEnabledStateReceived, node);
    }

    /// <summary>
    /// Defines the method for Writing the current state of the enable codedmains function
    /// </summary>
    /// <param name="enabled">The enabled<see cref="bool"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void SetEnabledState(bool enabled, NetworkNode node)
    {
        // The enabled flag is stored as one byte at 0x04: 1 means enabled and 0 means disabled.
        byte value = (byte)(enabled ? 1 : 0);

        // Writes to 0xd000 are bracketed by unlock and lock. The write must sit between them, and
        // the lock must come last.
        UnlockMemoryBank(0xd000, node);
        WriteMemoryBank(0xd000, 0x04, new byte[] { value }, node);
        LockMemoryBank(0xd000, node);
    }

    /// <summary>
    /// Defines the method for Reading the current state of the override codedmains function
    /// </summary>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void RequestOverrideState(NetworkNode node)
    {
        // This is one byte at offset 0x05. Its meaning is inverted, as handled in
        // OnOverrideStateReceived.
        ReadMemoryBank(0xd000, 0x05, 1, OnOverrideStateReceived, node);
    }

    /// <summary>
    /// Defines the method for Writing the current state of the override codedmains function
    /// </summary>
    /// <param name="isOverridden">The isOverridden<see cref="bool"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void SetOverrideState(bool isOverridden, NetworkNode node)
    {
        // The device stores override inverted: 0 means overridden and 1 means not overridden. This
        // is the reverse of the enabled byte at 0x04, and OnOverrideStateReceived reads it back
        // the same way.
        byte value = (byte)(isOverridden ? 0 : 1);

        // This is the same unlock, write, lock bracket as SetEnabledState, applied to the override
        // byte at 0x05.
        UnlockMemoryBank(0xd000, node);
        WriteMemoryBank(0xd000, 0x05, new byte[] { value }, node);
        LockMemoryBank(0xd000, node);
    }

    /// <summary>
    /// Defines the method for Reading the fade times, fallback detection time, power on level and scene levels
    /// </summary>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void RequestFadeAndSceneLevels(NetworkNode node)
    {
        // This reads 0x11 (17) bytes starting at 0x06, covering 0x06 through 0x16. That is fade,
        // fast fade, fallback detection, power-on level, then Scene0 to Scene12. The response
        // offsets in OnFadeAndSceneLevelsReceived depend on this single contiguous read.
        ReadMemoryBank(0xd000, 0x06, 0x11, OnFadeAndSceneLevelsReceived, node);
    }

    /// <summary>
    /// Defines the method for Writing the values of the feature to the device
    /// With data being the values to be written to the device
    /// </summary>
    /// <param name="values">The values<see cref="Dictionary{string, Byte}"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    protected override void WriteFeatureValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // The bank is unlocked once for all seventeen single-byte writes rather than once per
        // value, and relocked only after the last one. Every key from FadeTime to Scene12 must be
        // in values. A missing key throws KeyNotFoundException after the unlock, so LockMemoryBank
        // is never reached.
        UnlockMemoryBank(0xd000, node);
        WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
        WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
        WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
        // The scene addresses are written in decimal. Here 10 to 22 is 0x0A to 0x16, which
        // directly follows the power-on level at 0x09. SceneN sits at 10 + N. These must stay in
        // line with the read range in RequestFadeAndSceneLevels.
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene0], (byte)10, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene1], (byte)11, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene2], (byte)12, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene3], (byte)13, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene4], (byte)14, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene5], (byte)15, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene6], (byte)16, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene7], (byte)17, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene8], (byte)18, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene9], (byte)19, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene10], (byte)20, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene11], (byte)21, node);
        WriteSceneLevel(values[FeatureSet.CodedMains.Scene12], (byte)22, node);
        LockMemoryBank(0xd000, node);
    }

    #endregion

    /// <summary>
    /// The Method to Write FadeTime
    /// </summary>
    /// <param name="fadeTime">The fadeTime<see cref="byte"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    private void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
        // Offset 0x06 is the first byte of the block read back by RequestFadeAndSceneLevels. This
        // method does not unlock or lock the bank itself, so it must be called between the unlock
        // and lock in WriteFeatureValues.
        WriteMemoryBank(0xd000, 0x06, new byte[] { fadeTime }, node);
    }

    /// <summary>
    /// The Method to Write FastFadeTime
    /// </summary>
    /// <param name="fastFadeTime">The fastFadeTime<see cref="byte"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        WriteMemoryBank(0xd000, 0x07, new byte[] { fastFadeTime }, node);
    }

    /// <summary>
    /// The Method to Write Fallback Detection Time
    /// </summary>
    /// <param name="fallbackDetectionTime">The fallbackDetectionTime<see cref="byte"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        WriteMemoryBank(0xd000, 0x08, new byte[] { fallbackDetectionTime }, node);
    }

    /// <summary>
    /// The Method to Write the Power On Level
    /// </summary>
    /// <param name="dimPercentage">The dimPercentage<see cref="byte"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        // The byte is written as given, with no range check on the percentage.
        WriteMemoryBank(0xd000, 0x09, new byte[] { dimPercentage }, node);
    }

    /// <summary>
    /// The Method to Write a Scene Level at the given address
    /// </summary>
    /// <param name="dimPercentage">The dimPercentage<see cref="byte"/></param>
    /// <param name="address">The address<see cref="byte"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkNode node)
    {
        // The address is passed in by the caller, so this method can write any offset of bank
        // 0xd000. It relies on the caller having unlocked the bank already.
        WriteMemoryBank(0xd000, address, new byte[] { dimPercentage }, node);
    }

    /// <summary>
    /// Defines the method for Handling the received response after Reading the current state of the enable function
    /// </summary>
    /// <param name="message">The message<see cref="CommunicationMessage"/></param>
    private void OnEnabledStateReceived(CommunicationMessage message)
    {
        // Only an exact 1 counts as enabled. Any other byte value reads as false.
        base.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[0] == 1);
    }

    /// <summary>
    /// Defines the method for Handling the received response after Reading the current state of the overide function
    /// </summary>
    /// <param name="message">The message<see cref="CommunicationMessage"/></param>
    private void OnOverrideStateReceived(CommunicationMessage message)
    {
        // A stored 0 means overridden. This matches the inverted write in SetOverrideState, so a
        // value written and then read back gives the same bool.
        base.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[0] == 0);
    }

    /// <summary>
    /// Defines the method for Handling the received response after Reading the fade times, fallback detection time, power on level and scene levels
    /// </summary>
    /// <param name="message">The message<see cref="CommunicationMessage"/></param>
    private void OnFadeAndSceneLevelsReceived(CommunicationMessage message)
    {
        // Each data index equals the bank address minus 0x06. For example, index 3 is address 0x09
        // (power-on level), and index 16 is address 0x16 (Scene12). If the read start or length
        // changes, every index here must shift with it.
        base.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[0]);
        base.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[1]);
        base.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[2]);
        base.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[3]);
        base.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[4]);
        base.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[5]);
        base.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[6]);
        base.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[7]);
        base.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[8]);
        base.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[9]);
        base.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[10]);
        base.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[11]);
        base.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[12]);
        base.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[13]);
        base.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[14]);
        base.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[15]);
        base.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[16]);
    }
}
