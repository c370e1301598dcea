/*
 * Reads and writes dimmer settings on a network node, each stored at a fixed offset in memory bank
 * 0x1F. Each Request method asks the base class to read a given offset and byte count and names
 * the handler that gets the result. The On...Received handlers decode the reply bytes into cached
 * fields and raise the matching notification with the decoded value. Each Write method checks its
 * input, encodes it as one byte or as two bytes with the high byte first, then unlocks the bank,
 * writes and locks it again. UsedMemoryBanks reports bank 0x1F, the only bank these methods touch.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface.Features;
using NetworkLayout;
using Utility;

/// <summary>
/// Maps each feature of the base class to an offset within bank 0x1F, with no state beyond the
/// cached values set by the handlers.
/// </summary>
class DimmerSettings : DeviceParameterBase {
    public DimmerSettings(ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Bank 0x1F is the only bank any method below reads or writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { 0x1F };
    }

    protected override void RequestEnabled(NetworkNode node) {
        // Reads one byte at offset 1, the same byte WriteEnabled writes.
        base.ReadMemoryBank(0x1F, 1, 1, ZenmetixInputStateNotificationReceived, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node) {
        // True is stored as 1 and false as 0.
        byte enable = (byte)(enabled ? 1 : 0);

        // Unlock, write and lock run in this order so the bank is locked again once the write call
        // returns; all Write methods below follow the same order.
        base.UnlockMemoryBank(0x1F, node);
        base.WriteMemoryBank(0x1F, 1, new byte[] { enable }, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message) {
        // Any nonzero byte counts as enabled, so a value such as 2 reads back as true.
        _enabled = message.Data[0] > 0;
        ZenmetixInputStateNotificationReceived(_enabled);
    }

    protected override void RequestFadingMode(NetworkNode node) {
        base.ReadMemoryBank(0x1F, 0x10, 1, FadingModeNotificationReceived, node);
    }

    protected override void WriteFadingMode(int mode, NetworkNode node) {
        // Only the upper bound is checked here, so any value up to 0xFF reaches the cast below.
        if (mode > 0xFF)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "mode", "0...3"));

        // The cast keeps the low eight bits, so a mode of 3 is written as the single byte 0x03.
        byte value = (byte) mode;
        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1f, 0x10, new byte[] { value }, node);
        base.LockMemoryBank(0x1f, node);
    }

    protected override void OnFadingModeReceived(CommunicationMessage message) {
        _mode = message.Data[0];
        FadingModeNotificationReceived(_mode);
    }

    protected override void RequestActiveDimLevel(NetworkNode node) {
        // Reads two bytes starting at offset 5, high byte first.
        base.ReadMemoryBank(0x1f, 0x05, 2, ActiveDimlevelNotificationReceived, node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node) {
        if (activeDimLevel < 0 || activeDimLevel > FeatureGenerics.FeatureGenerics.MaxFadeTime)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "ActiveDimLevel", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxFadeTime)));

        // Splits the value into two bytes, high byte first. For example, 300 becomes 0x01, 0x2C.
        var value = new byte[2];
        value[0] = (byte) ((activeDimLevel >> 8) & 0xFF);
        value[1] = (byte) (activeDimLevel & 0xFF);
        base.UnlockMemoryBank(0x1f,node);
        base.WriteMemoryBank(0x1f,5,value, node);
        base.LockMemoryBank(0x1f, node);
    }

    protected override void OnActiveDimLevelReceived(CommunicationMessage message) {
        // Rebuilds the big-endian value. For example, bytes 0x01 and 0x2C give 256 + 44 = 300.
        _activeDimLevel = ((message.Data[0] << 8) + message.Data[1]);
        ActiveDimlevelNotificationReceived(_activeDimLevel);
    }

    protected override void RequestInactiveDimLevel(NetworkNode node) {
        // Reads two bytes at offset 8, using the same high-byte-first layout as the active dim
        // level.
        base.ReadMemoryBank(0x1F, 0x08, 2, InactiveDimLevelNotificationReceived, node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node) {
        if (inactiveDimLevel < 0 || inactiveDimLevel > FeatureGenerics.FeatureGenerics.MaxFadeTime)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "InactiveDimLevel", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxFadeTime)));
        // Same high-byte-first encoding as WriteActiveDimLevel, written at offset 8.
        var value = new byte[2];
        value[0] = (byte)((inactiveDimLevel >> 8) & 0xFF);
        value[1] = (byte)(inactiveDimLevel & 0xFF);
        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1f, 8, value, node);
        base.LockMemoryBank(0x1f, node);
    }

    protected override void OnInactiveDimLevelReceived(CommunicationMessage message) {
        // Decodes the reply in the same way as OnActiveDimLevelReceived.
        _inactiveDimLevel = ((message.Data[0] << 8) + message.Data[1]);
        InactiveDimLevelNotificationReceived(_inactiveDimLevel);
    }

    protected override void RequestPolarity(NetworkNode node) {
        base.ReadMemoryBank(0x1F, 0x03, 1, PolarityChangeNotificationReceived, node);
    }

    /// <summary>
    /// Accepts only 0 or 1. Any other value throws before the bank is unlocked, so nothing is
    /// written.
    /// </summary>
    protected override void WritePolarity(int polarity, NetworkNode node) {
        var value = new byte[1];
        if (polarity == 0x01) {
            value[0] = (byte) 0x01;
        }
        else if (polarity == 0x00) {
            value[0] = (byte) 0x00;
        }
        else
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "InputPolarity", "0.. 1"));

        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1f, 3, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnPolarityReceived(CommunicationMessage message) {
        // Stores the raw byte, so the cached polarity can be any value from 0 to 255, not only 0
        // or 1.
        _polarity = message.Data[0];
        PolarityChangeNotificationReceived(_polarity);
    }

    protected override void RequestFadeOnTime(NetworkNode node) {
        // Offset 0xE holds a single byte.
        base.ReadMemoryBank(0x1F, 0xE, 1, FadeOnTimeNotificationReceived, node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node) {
        if (fadeOnTime < 0 || fadeOnTime > FeatureGenerics.FeatureGenerics.MaxFadeOnTime)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FadeOnTime", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxFadeOnTime)));
        var value = new byte[1];
        // Written as one byte at offset 0xE.
        value[0] = (byte)(fadeOnTime);
        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1F, 0xe, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnFadeOnTimeReceived(CommunicationMessage message) {
        // A single byte, so the cached fade-on time is between 0 and 255.
        _fadeOnTime = message.Data[0];
        FadeOnTimeNotificationReceived(_fadeOnTime);
    }

    protected override void RequestHoldOffDelay(NetworkNode node) {
        // Two-byte read starting at offset 0x10.
        base.ReadMemoryBank(0x1F, 0x10, 2, HoldoffDelayTimeNotificationReceived, node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node) {
        if (holdOffDelay < 0 || holdOffDelay > FeatureGenerics.FeatureGenerics.MaxHoldoffDelay)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "HoldoffDelayTime", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxHoldoffDelay)));
        var value = new byte[2];
        // The low byte goes to index 1 and the high byte to index 0. This gives the
        // high-byte-first layout that OnHoldOffDelayReceived decodes, whatever order the two lines
        // run in.
        value[1] = (byte)(holdOffDelay & 0xFF);
        value[0] = (byte)((holdOffDelay >> 8) & 0xFF);
        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1F, 0x10, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnHoldOffDelayReceived(CommunicationMessage message) {
        // For example, bytes 0x00 and 0x3C decode to 60.
        _holdOffDelay = ((message.Data[0] << 8) + message.Data[1]);
        HoldoffDelayTimeNotificationReceived(_holdOffDelay);
    }

    protected override void RequestFadeOffTime(NetworkNode node) {
        // This read passes OnFadeOffTimeReceived directly as the callback.
        base.ReadMemoryBank(0x1F, 0x12, 1, OnFadeOffTimeReceived, node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node) {
        if (fadeOffTime < 0 || fadeOffTime > FeatureGenerics.FeatureGenerics.MaxFadeOnTime)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FadeOffTime", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxFadeOnTime)));
        var value = new byte[1];
        // Written as one byte at offset 0x12.
        value[0] = (byte)(fadeOffTime);
        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1F, 0x12, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnFadeOffTimeReceived(CommunicationMessage message) {
        _fadeOffTime = message.Data[0];
        // Raises FadeOffTimeReceived with the cached single-byte value.
        FadeOffTimeReceived(_fadeOffTime);
    }

    protected override void RequestSwitchOffDelay(NetworkNode node) {
        // Two-byte read at offset 0x13 that passes its handler directly as the callback.
        base.ReadMemoryBank(0x1F, 0x13, 2, OnSwitchOffDelayReceived, node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node) {
        if (switchOffDelay < 0 || switchOffDelay > FeatureGenerics.FeatureGenerics.MaxSwitchOffDelay)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SwitchOffDelayTime", String.Format("0...{0}", FeatureGenerics.FeatureGenerics.MaxSwitchOffDelay)));
        // High byte at index 0 and low byte at index 1, matching the decoding in
        // OnSwitchOffDelayReceived.
        var value = new byte[2];
        value[1] = (byte)(switchOffDelay & 0xFF);
        value[0] = (byte)((switchOffDelay >> 8) & 0xFF);
        base.UnlockMemoryBank(0x1F, node);
        base.WriteMemoryBank(0x1F, 0x13, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnSwitchOffDelayReceived(CommunicationMessage message) {
        // For example, bytes 0x02 and 0x58 give 512 + 88 = 600.
        _switchOffDelay = ((message.Data[0] << 8) + message.Data[1]);
        SwitchoffDelayTimeNotificationReceived(_switchOffDelay);
    }

    protected override void RequestEnableOutputOff(NetworkNode node) {
        // One-byte read at offset 0x14.
        base.ReadMemoryBank(0x1F, 0x14, 1, OnEnableOutputOffReceived, node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node) {
        var value = new byte[1];
        // True is stored as 0x01 and false as 0x00.
        value[0] = (byte)(enableOutputOff ? 0x01 : 0x00);

        base.UnlockMemoryBank(0x1f, node);
        base.WriteMemoryBank(0x1F, 0x14, value, node);
        base.LockMemoryBank(0x1F, node);
    }

    protected override void OnEnableOutputOffReceived(CommunicationMessage message) {
        // As with the enabled flag, any nonzero byte reads as true.
        _enableOutputOff = message.Data[0] > 0;
        OutputOffMode_Notification(_enableOutputOff);
    }
}
