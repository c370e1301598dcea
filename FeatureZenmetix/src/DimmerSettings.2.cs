/*
 * Reads and writes a dimmer's settings, each kept at its own address inside one memory bank of a
 * network node. Each setting uses the same three-part pattern. A Poll method asks ReadMemoryBank
 * for that setting's bytes and names the callback to run when they arrive. A Write method checks
 * the range, packs the value into a byte array and writes it between an UnlockMemoryBank call and
 * a LockMemoryBank call. An On...Received method decodes message.Data, stores the result in a
 * backing field and hands it to the matching Update method.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class DimmerSettings : MemoryBankDevice
{
    /// <summary>
    /// Passes the communication manager straight to MemoryBankDevice; this class does no setup of
    /// its own.
    /// </summary>
    public DimmerSettings(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// A new list is built on every call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Bank fk(11) is the only bank that any read, unlock, write or lock in this class uses, so
        // this list must change if any setting moves to another bank.
        return new List<ushort> {(ushort)NumericConstants.fk(11)};
    }

    protected override void PollEnabled(NetworkNode node)
    {
        // The completion action here is UpdateEnableOutput itself. The read result is not routed
        // through OnEnabledReceived.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(5),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: UpdateEnableOutput,
            activeNetworkNode: node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // true is stored as fk(0) and false as fk(1). OnEnabledReceived reads a byte back as true
        // only when it is greater than fk(1), so these two constants decide whether a value
        // survives a write and a read unchanged.
        byte enableValue = (byte)(enabled ? NumericConstants.fk(0) : NumericConstants.fk(1));
        // Single-byte writes build a buffer of length fk(0) and put the value at index fk(1). The
        // On...Received methods read that same index back.
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = enableValue;
        // The bank is unlocked before the write and locked after it, with the same bank number and
        // node in all three calls. Any new setting written in this bank should keep this order.
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(5),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // The byte is compared, not tested for equality, so any stored value above fk(1) counts as
        // enabled.
        _enabled = message.Data[NumericConstants.fk(1)] > (uint)NumericConstants.fk(1);
        // The decoded value is kept in _enabled before it is forwarded, so the field holds the
        // last value received.
        UpdateEnableOutput(_enabled);
    }

    protected override void PollMode(NetworkNode node)
    {
        // Mode is a single-byte setting at address fk(6), and its read completes straight into
        // UpdateMode.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(6),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: UpdateMode,
            activeNetworkNode: node);
    }

    protected override void WriteMode(int mode, NetworkNode node)
    {
        // This check rejects only values above fk(12); smaller values go on to the byte cast
        // below.
        if (mode > NumericConstants.fk(12))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(mode), $"{1} - {NumericConstants.fk(12)}"));
        }

        byte modeByte = (byte)mode;
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = modeByte;
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(6),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnModeReceived(CommunicationMessage message)
    {
        // The raw byte at index fk(1) becomes the mode with no further mapping.
        _mode = message.Data[NumericConstants.fk(1)];
        UpdateMode(_mode);
    }

    protected override void PollActiveDimLevel(NetworkNode node)
    {
        // Dim levels are two-byte settings, so fk(2) bytes are requested, the same count that
        // WriteActiveDimLevel sends.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(7),
            bytesToRead: (byte)NumericConstants.fk(2),
            completeAction: UpdateActiveDimLevel,
            activeNetworkNode: node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        // Dim levels take their lower bound from jk(1), while the time and delay settings below
        // take theirs from fk(1). Any value outside the range throws before the bank is unlocked.
        if ((activeDimLevel < NumericConstants.jk(1)) || (activeDimLevel > NumericConstants.fk(13)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(activeDimLevel), $"{NumericConstants.jk(1)} - {NumericConstants.fk(13)}"));
        }

        byte[] data = new byte[NumericConstants.fk(2)];
        // The part above the fk(9)-bit shift goes to index fk(1) and the low part to index fk(0),
        // each masked with fk(12). OnActiveDimLevelReceived reverses this with a left shift and an
        // addition, so a level comes back unchanged only if it fits in those two masked parts.
        data[NumericConstants.fk(1)] = (byte)((activeDimLevel >> NumericConstants.fk(9)) & NumericConstants.fk(12));
        data[NumericConstants.fk(0)] = (byte)(activeDimLevel & NumericConstants.fk(12));
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(7),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnActiveDimLevelReceived(CommunicationMessage message)
    {
        // Rebuilds the level as (Data[fk(1)] shifted left by fk(9)) plus Data[fk(0)], the inverse
        // of the packing in WriteActiveDimLevel.
        _activeDimLevel = (message.Data[NumericConstants.fk(1)] << NumericConstants.fk(9)) + message.Data[NumericConstants.fk(0)];
        UpdateActiveDimLevel(_activeDimLevel);
    }

    protected override void PollInactiveDimLevel(NetworkNode node)
    {
        // The inactive level uses the same two-byte layout as the active level, stored at its own
        // address fk(9).
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(9),
            bytesToRead: (byte)NumericConstants.fk(2),
            completeAction: UpdateInactiveDimLevel,
            activeNetworkNode: node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        // The range is the same as for the active dim level, and so is the range text in the
        // exception message.
        if ((inactiveDimLevel < NumericConstants.jk(1)) || (inactiveDimLevel > NumericConstants.fk(13)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(inactiveDimLevel), $"{NumericConstants.jk(1)} - {NumericConstants.fk(13)}"));
        }

        byte[] data = new byte[NumericConstants.fk(2)];
        // The bytes are packed exactly as in WriteActiveDimLevel, so OnInactiveDimLevelReceived
        // can decode them the same way.
        data[NumericConstants.fk(1)] = (byte)((inactiveDimLevel >> NumericConstants.fk(9)) & NumericConstants.fk(12));
        data[NumericConstants.fk(0)] = (byte)(inactiveDimLevel & NumericConstants.fk(12));
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(9),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnInactiveDimLevelReceived(CommunicationMessage message)
    {
        _inactiveDimLevel = (message.Data[NumericConstants.fk(1)] << NumericConstants.fk(9)) + message.Data[NumericConstants.fk(0)];
        UpdateInactiveDimLevel(_inactiveDimLevel);
    }

    protected override void PollPolarity(NetworkNode node)
    {
        // Polarity is a single byte at address fk(3), and its read completes into UpdatePolarity.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(3),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: UpdatePolarity,
            activeNetworkNode: node);
    }

    protected override void WritePolarity(int polarity, NetworkNode node)
    {
        // Exactly two values pass, 0 and fk(0). Anything else throws before any memory-bank call
        // is made.
        if ((0 != polarity) && (NumericConstants.fk(0) != polarity))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(polarity), $"{0} , {1}"));
        }

        byte polarityByte = (byte)polarity;
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = polarityByte;
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(3),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnPolarityReceived(CommunicationMessage message)
    {
        // The byte is stored as read, with no check that it is one of the two values WritePolarity
        // allows.
        _polarity = message.Data[NumericConstants.fk(1)];
        UpdatePolarity(_polarity);
    }

    protected override void PollFadeOnTime(NetworkNode node)
    {
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(14),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: UpdateFadeOnTime,
            activeNetworkNode: node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        // Fade-on time accepts fk(1) to fk(15) inclusive, the same range that WriteFadeOffTime
        // enforces.
        if ((fadeOnTime < NumericConstants.fk(1)) || (fadeOnTime > NumericConstants.fk(15)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(fadeOnTime), $"{NumericConstants.fk(1)} - {NumericConstants.fk(15)}"));
        }

        // The checked value is cast straight to one byte and stored without scaling.
        byte sliderValue = (byte)fadeOnTime;
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = sliderValue;
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(14),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnFadeOnTimeReceived(CommunicationMessage message)
    {
        _fadeOnTime = message.Data[NumericConstants.fk(1)];
        UpdateFadeOnTime(_fadeOnTime);
    }

    protected override void PollHoldOffDelay(NetworkNode node)
    {
        // The hold-off delay is a two-byte setting, so fk(2) bytes are requested at address
        // fk(16).
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(16),
            bytesToRead: (byte)NumericConstants.fk(2),
            completeAction: UpdateHoldOffDelay,
            activeNetworkNode: node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        // The hold-off delay and the switch-off delay share the range fk(1) to fk(17).
        if ((holdOffDelay < NumericConstants.fk(1)) || (holdOffDelay > NumericConstants.fk(17)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(holdOffDelay), $"{NumericConstants.fk(1)} - {NumericConstants.fk(17)}"));
        }

        byte[] data = new byte[NumericConstants.fk(2)];
        // The low part is filled in first here, but the layout matches the dim levels: masked low
        // part at index fk(0), shifted high part at index fk(1). OnHoldOffDelayReceived therefore
        // uses the same decoding.
        data[NumericConstants.fk(0)] = (byte)(holdOffDelay & NumericConstants.fk(12));
        data[NumericConstants.fk(1)] = (byte)((holdOffDelay >> NumericConstants.fk(9)) & NumericConstants.fk(12));
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(16),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnHoldOffDelayReceived(CommunicationMessage message)
    {
        // Rebuilds the delay from the two bytes, with index fk(1) as the high part.
        _holdOffDelay = (message.Data[NumericConstants.fk(1)] << NumericConstants.fk(9)) + message.Data[NumericConstants.fk(0)];
        UpdateHoldOffDelay(_holdOffDelay);
    }

    protected override void PollFadeOffTime(NetworkNode node)
    {
        // The completion action is OnFadeOffTimeReceived, which decodes the message and stores
        // _fadeOffTime before calling UpdateFadeOffTime.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(18),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: OnFadeOffTimeReceived,
            activeNetworkNode: node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
    {
        if ((fadeOffTime < NumericConstants.fk(1)) || (fadeOffTime > NumericConstants.fk(15)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(fadeOffTime), $"{NumericConstants.fk(1)} - {NumericConstants.fk(15)}"));
        }

        byte sliderValue = (byte)fadeOffTime;
        // This uses the same single-byte layout as the fade-on time, written to address fk(18).
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = sliderValue;
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(18),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnFadeOffTimeReceived(CommunicationMessage message)
    {
        _fadeOffTime = message.Data[NumericConstants.fk(1)];
        UpdateFadeOffTime(_fadeOffTime);
    }

    protected override void PollSwitchOffDelay(NetworkNode node)
    {
        // The two-byte read at address fk(19) completes into OnSwitchOffDelayReceived, which does
        // the decoding.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(19),
            bytesToRead: (byte)NumericConstants.fk(2),
            completeAction: OnSwitchOffDelayReceived,
            activeNetworkNode: node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        if ((switchOffDelay < NumericConstants.fk(1)) || (switchOffDelay > NumericConstants.fk(17)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(switchOffDelay), $"{NumericConstants.fk(1)} - {NumericConstants.fk(17)}"));
        }

        byte[] data = new byte[NumericConstants.fk(2)];
        // The packing matches WriteHoldOffDelay, with the masked low part at index fk(0) and the
        // shifted high part at index fk(1).
        data[NumericConstants.fk(0)] = (byte)(switchOffDelay & NumericConstants.fk(12));
        data[NumericConstants.fk(1)] = (byte)((switchOffDelay >> NumericConstants.fk(9)) & NumericConstants.fk(12));
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(19),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnSwitchOffDelayReceived(CommunicationMessage message)
    {
        // Rebuilds the delay as Data[fk(1)] shifted left by fk(9), plus Data[fk(0)].
        _switchOffDelay = (message.Data[NumericConstants.fk(1)] << NumericConstants.fk(9)) + message.Data[NumericConstants.fk(0)];
        UpdateSwitchOffDelay(_switchOffDelay);
    }

    protected override void PollEnableOutputOff(NetworkNode node)
    {
        // The single-byte read at address fk(20) completes into OnEnableOutputOffReceived rather
        // than going straight to the Update method.
        ReadMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(20),
            bytesToRead: (byte)NumericConstants.fk(0),
            completeAction: OnEnableOutputOffReceived,
            activeNetworkNode: node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        // Uses the same encoding as WriteEnabled: true becomes fk(0) and false becomes fk(1).
        byte enableValue = (byte)(enableOutputOff ? NumericConstants.fk(0) : NumericConstants.fk(1));
        byte[] data = new byte[NumericConstants.fk(0)];
        data[NumericConstants.fk(1)] = enableValue;
        UnlockMemoryBank((ushort)NumericConstants.fk(11), node);
        WriteMemoryBank(
            MemoryBankAddress: (ushort)NumericConstants.fk(11),
            address: (byte)NumericConstants.fk(20),
            data: data,
            node: node);
        LockMemoryBank((ushort)NumericConstants.fk(11), node);
    }

    protected override void OnEnableOutputOffReceived(CommunicationMessage message)
    {
        // Uses the same greater-than test as OnEnabledReceived, so a stored value above fk(1)
        // reads as on.
        _enableOutputOff = message.Data[NumericConstants.fk(1)] > (uint)NumericConstants.fk(1);
        UpdateEnableOutputOff(_enableOutputOff);
    }
}
