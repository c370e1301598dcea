/*
 * Maps ten channel settings onto fixed offsets of one memory bank on a NetworkNode, using the
 * read, write, unlock and lock calls inherited from MemoryBankDevice. Each setting has three
 * parts. A Read method requests the setting's bytes and names an On...Received callback. A Write
 * method range-checks the value, encodes it into a byte array and writes it between an unlock and
 * a lock of the bank. The callback decodes the reply, stores it in a base-class field and reports
 * it through a ReportEvent call. Settings are either one byte wide or two bytes split into a high
 * and a low part.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using FeatureGenerics;

/// <summary>
/// Every override here addresses the same bank, pd(11), so the offset passed to each read and write
/// is the only thing that tells one setting from another.
/// </summary>
internal class LightingDimmerChannel : MemoryBankDevice {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">The comm manager.</param>
    public LightingDimmerChannel(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists the one bank, pd(11), that every read and write below addresses; a setting added in
    /// another bank would leave this list out of step with those calls.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks() {
        return new List<UInt16>(new UInt16[] {(UInt16)ConstantLookup.pd(11)});
    }

    protected override void ReadEnabled(NetworkNode node) {
        // The length argument pd(0) matches the size of the array WriteEnabled builds, so a read
        // fetches exactly the byte a write stores, and the reply is handed to OnEnabledReceived.
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(5), (Byte)ConstantLookup.pd(0), OnEnabledReceived, node);
    }

    protected override void WriteEnabled(Boolean enabled, NetworkNode node) {
        // True and false are stored as two distinct bytes, pd(0) and pd(1). OnEnabledReceived
        // decodes by testing for greater than pd(1), so a written true only reads back as true
        // while pd(0) stays above pd(1).
        Byte value = (Byte)(enabled ? ConstantLookup.pd(0) : ConstantLookup.pd(1));
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        // A single-byte setting puts its value at index pd(1) of an array of length pd(0), the
        // same index its callback reads back.
        data[ConstantLookup.pd(1)] = value;
        // The write is wrapped in an unlock and a lock of the same bank, in that order, as in
        // every other Write method here; keep that sequence when adding a setting.
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(5), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message) {
        // Any byte above the false value reads as enabled, not only the exact true byte. The flag
        // is stored in the field before the event is raised.
        _enabled = message.Data[ConstantLookup.pd(1)] > ConstantLookup.pd(1);
        ReportEventEnabled(_enabled);
    }

    protected override void ReadMode(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(6), (Byte)ConstantLookup.pd(0), OnModeReceived, node);
    }

    protected override void WriteMode(Int32 mode, NetworkNode node) {
        // Values above pd(12) raise an ArgumentException before anything is sent, so a rejected
        // mode leaves the bank unlocked and unwritten.
        if (mode > ConstantLookup.pd(12)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11525),
                                                      StringLookup.pa(11774)));
        }
        Byte value = (Byte)mode;
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        data[ConstantLookup.pd(1)] = value;
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(6), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnModeReceived(CommunicationMessage message) {
        // Mode is stored as the raw byte at its offset, with no decoding or range check on the way
        // in.
        _mode = message.Data[ConstantLookup.pd(1)];
        ReportEventMode(_mode);
    }

    protected override void ReadActiveDimLevel(NetworkNode node) {
        // Two-byte settings read pd(2) bytes, the same length as the arrays their Write methods
        // build.
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(7), (Byte)ConstantLookup.pd(2), OnActiveDimLevelReceived, node);
    }

    protected override void WriteActiveDimLevel(Int32 activeDimLevel, NetworkNode node) {
        // Accepted levels run from vj(1) to pd(13) inclusive, and anything outside throws before
        // the bank is touched. The message embeds pd(13) as the stated maximum.
        if (activeDimLevel > ConstantLookup.pd(13) || activeDimLevel < ConstantLookup.vj(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11766),
                                                      String.Format(StringLookup.pa(11745), ConstantLookup.pd(13))));
        }
        Byte[] data = new Byte[ConstantLookup.pd(2)];
        // For a value v, index pd(1) gets the high part (v >> pd(9)) & pd(12), and index pd(0)
        // gets the low part v & pd(12).
        data[ConstantLookup.pd(1)] = (Byte)(activeDimLevel >> ConstantLookup.pd(9) & ConstantLookup.pd(12));
        data[ConstantLookup.pd(0)] = (Byte)(activeDimLevel & ConstantLookup.pd(12));
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(7), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnActiveDimLevelReceived(CommunicationMessage message) {
        // This reverses the split in WriteActiveDimLevel. A value written as high part h and low
        // part l reads back as (h << pd(9)) + l, so the two methods must change together.
        _activeDimLevel = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];
        ReportEventActiveDimLevel(_activeDimLevel);
    }

    protected override void ReadInactiveDimLevel(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(9), (Byte)ConstantLookup.pd(2), OnInactiveDimLevelReceived, node);
    }

    protected override void WriteInactiveDimLevel(Int32 inactiveDimLevel, NetworkNode node) {
        // Same bounds and failure behaviour as the active dim level, with its own field name and
        // message.
        if (inactiveDimLevel > ConstantLookup.pd(13) || inactiveDimLevel < ConstantLookup.vj(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11737),
                                                      String.Format(StringLookup.pa(11726), ConstantLookup.pd(13))));
        }
        Byte[] data = new Byte[ConstantLookup.pd(2)];
        // Uses the same high/low split as WriteActiveDimLevel, and must keep matching the decoding
        // in OnInactiveDimLevelReceived.
        data[ConstantLookup.pd(1)] = (Byte)(inactiveDimLevel >> ConstantLookup.pd(9) & ConstantLookup.pd(12));
        data[ConstantLookup.pd(0)] = (Byte)(inactiveDimLevel & ConstantLookup.pd(12));
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(9), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnInactiveDimLevelReceived(CommunicationMessage message) {
        // High part from index pd(1), low part from index pd(0), as for the active dim level.
        _inactiveDimLevel = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];
        ReportEventInactiveDimLevel(_inactiveDimLevel);
    }

    protected override void ReadPolarity(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(3), (Byte)ConstantLookup.pd(0), OnPolarityReceived, node);
    }

    protected override void WritePolarity(Int32 polarity, NetworkNode node) {
        // Exactly two values pass, 0 and pd(0); everything else throws before the node is touched.
        if (polarity != 0 && polarity != ConstantLookup.pd(0)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11718),
                                                      StringLookup.pa(11711)));
        }
        Byte value = (Byte)polarity;
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        data[ConstantLookup.pd(1)] = value;
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(3), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnPolarityReceived(CommunicationMessage message) {
        // The raw byte is stored as is, so a node value other than the two WritePolarity accepts
        // is still reported.
        _polarity = message.Data[ConstantLookup.pd(1)];
        ReportEventPolarity(_polarity);
    }

    protected override void ReadFadeOnTime(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(14), (Byte)ConstantLookup.pd(0), OnFadeOnTimeReceived, node);
    }

    protected override void WriteFadeOnTime(Int32 fadeOnTime, NetworkNode node) {
        // Fade-on time must lie between pd(1) and pd(15) inclusive, and it is written as a single
        // byte at offset pd(14).
        if (fadeOnTime > ConstantLookup.pd(15) || fadeOnTime < ConstantLookup.pd(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11697),
                                                      String.Format(StringLookup.pa(11692), ConstantLookup.pd(15))));
        }
        Byte value = (Byte)fadeOnTime;
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        data[ConstantLookup.pd(1)] = value;
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(14), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnFadeOnTimeReceived(CommunicationMessage message) {
        // One-byte field, stored without conversion.
        _fadeOnTime = message.Data[ConstantLookup.pd(1)];
        ReportEventFadeOnTime(_fadeOnTime);
    }

    protected override void ReadHoldOffDelay(NetworkNode node) {
        // Hold-off delay is a two-byte field, read with length pd(2) like the dim levels.
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(16), (Byte)ConstantLookup.pd(2), OnHoldOffDelayReceived, node);
    }

    protected override void WriteHoldOffDelay(Int32 holdOffDelay, NetworkNode node) {
        // Bounds run from pd(1) to pd(17), the same as WriteSwitchOffDelay, and a failing value
        // throws before any bank access.
        if (holdOffDelay > ConstantLookup.pd(17) || holdOffDelay < ConstantLookup.pd(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11684),
                                                      String.Format(StringLookup.pa(11665), ConstantLookup.pd(17))));
        }
        Byte[] data = new Byte[ConstantLookup.pd(2)];
        // Split into high and low parts the same way as the dim levels, matching
        // OnHoldOffDelayReceived.
        data[ConstantLookup.pd(1)] = (Byte)(holdOffDelay >> ConstantLookup.pd(9) & ConstantLookup.pd(12));
        data[ConstantLookup.pd(0)] = (Byte)(holdOffDelay & ConstantLookup.pd(12));
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(16), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnHoldOffDelayReceived(CommunicationMessage message) {
        // Reassembles the two parts, high at index pd(1) and low at pd(0), before reporting.
        _holdOffDelay = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];
        ReportEventHoldOffDelay(_holdOffDelay);
    }

    protected override void ReadFadeOffTime(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(18), (Byte)ConstantLookup.pd(0), OnFadeOffTimeReceived, node);
    }

    protected override void WriteFadeOffTime(Int32 fadeOffTime, NetworkNode node) {
        // Same bounds as WriteFadeOnTime, pd(1) to pd(15), stored as one byte at offset pd(18).
        if (fadeOffTime > ConstantLookup.pd(15) || fadeOffTime < ConstantLookup.pd(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11657),
                                                      String.Format(StringLookup.pa(11653), ConstantLookup.pd(15))));
        }
        Byte value = (Byte)fadeOffTime;
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        data[ConstantLookup.pd(1)] = value;
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(18), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnFadeOffTimeReceived(CommunicationMessage message) {
        _fadeOffTime = message.Data[ConstantLookup.pd(1)];
        ReportEventFadeOffTime(_fadeOffTime);
    }

    protected override void ReadSwitchOffDelay(NetworkNode node) {
        // Two-byte read at offset pd(19), decoded in OnSwitchOffDelayReceived.
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(19), (Byte)ConstantLookup.pd(2), OnSwitchOffDelayReceived, node);
    }

    protected override void WriteSwitchOffDelay(Int32 switchOffDelay, NetworkNode node) {
        // Shares the pd(1) to pd(17) range with the hold-off delay, and throws before unlocking on
        // failure.
        if (switchOffDelay > ConstantLookup.pd(17) || switchOffDelay < ConstantLookup.pd(1)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(11389),
                                                      String.Format(StringLookup.pa(11372), ConstantLookup.pd(17))));
        }
        Byte[] data = new Byte[ConstantLookup.pd(2)];
        // High part at index pd(1), low part at index pd(0), as with every other two-byte setting
        // here.
        data[ConstantLookup.pd(1)] = (Byte)(switchOffDelay >> ConstantLookup.pd(9) & ConstantLookup.pd(12));
        data[ConstantLookup.pd(0)] = (Byte)(switchOffDelay & ConstantLookup.pd(12));
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(19), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnSwitchOffDelayReceived(CommunicationMessage message) {
        // Inverse of the split in WriteSwitchOffDelay, so changing one side without the other
        // corrupts the value read back.
        _switchOffDelay = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];
        ReportEventSwitchOffDelay(_switchOffDelay);
    }

    protected override void ReadEnableOutputOff(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(20), (Byte)ConstantLookup.pd(0), OnEnableOutputOffReceived, node);
    }

    protected override void WriteEnableOutputOff(Boolean enableOutputOff, NetworkNode node) {
        // Encodes the flag with the same true and false bytes as WriteEnabled, so the same
        // ordering between pd(0) and pd(1) is needed for a round trip.
        Byte value = (Byte)(enableOutputOff ? ConstantLookup.pd(0) : ConstantLookup.pd(1));
        Byte[] data = new Byte[ConstantLookup.pd(0)];
        data[ConstantLookup.pd(1)] = value;
        UnlockMemoryBank((UInt16)ConstantLookup.pd(11), node);
        WriteMemoryBank((UInt16)ConstantLookup.pd(11), (Byte)ConstantLookup.pd(20), data, node);
        LockMemoryBank((UInt16)ConstantLookup.pd(11), node);
    }

    protected override void OnEnableOutputOffReceived(CommunicationMessage message) {
        // As with the enabled flag, any byte above the false value counts as true.
        _enableOutputOff = message.Data[ConstantLookup.pd(1)] > ConstantLookup.pd(1);
        ReportEventEnableOutputOff(_enableOutputOff);
    }
}
