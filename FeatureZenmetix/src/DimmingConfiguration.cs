using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Represents the dimming configuration held in a device memory bank.
/// </summary>
internal class DimmingConfiguration : NetworkMemoryParameter
{

    #region Constructors

    /// <summary>
    /// Constructs an instance of the dimming configuration.
    /// </summary>
    /// <param name="commManager">Communication layer.</param>
    public DimmingConfiguration(ICommunicationManager commManager)
        : base(commManager) { }

    #endregion

    #region Public Methods

    #region Include For FeatureManager Feature Definition

    /// <summary>
    /// Lists the memory banks that must be locked and unlocked when reading and writing
    /// to this feature.
    /// </summary>
    /// <returns>A list of memory bank indices that this feature uses.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // All of the settings in this class live in this single bank. Offsets passed to
        // Read/WriteMemoryBank are positions inside it.
        return new List<ushort>(new ushort[]
        {
            (ushort)ParameterOffsets.pd(11)
        });
    }
    #endregion

    #region Include For Script Generation

    /// <summary>
    /// Reads the enabled status from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestMode(NetworkNode node)
    {
        // This reads one byte at offset pd(5). That is the same location ApplyEnabled writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11), (byte)ParameterOffsets.pd(5), 1,
            ReceiveEnabled, node);
    }

    /// <summary>
    /// Writes the enabled status to the device.
    /// </summary>
    /// <param name="enabled">Whether the feature is active.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        byte zenmetix = (byte)(enabled ? 0x1 : 0x0);

        // Every write in this class is bracketed by an unlock and a lock of bank pd(11).
        // UsedMemoryBanks lists this bank so the feature manager knows what to lock around reads
        // and writes. If WriteMemoryBank throws, the lock call below is not reached.
        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(5), new byte[] { zenmetix }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Reads the enabled status from the network message.
    /// </summary>
    /// <param name="message">CommunicationMessage read</param>
    protected override void ReceiveEnabled(CommunicationMessage message)
    {
        // Any non-zero byte counts as enabled. Only 0 and 1 are ever written, but other stored
        // values are still read as true.
        _enabled = message.Data[0] > 0;

        OnFeatureChanged(_enabled);
    }

    #endregion

    /// <summary>
    /// Reads the mode from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void _ReadMode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterOffsets.pd(11), (byte)ParameterOffsets.pd(6), 1, ReadMode, node);
    }

    /// <summary>
    /// Writes the mode to the device.
    /// </summary>
    /// <param name="mode"> Mode to write </param>
    /// <param name="node">Node to operate with.</param>
    protected override void _WriteMode(int mode, NetworkNode node)
    {
        // Only an upper bound is checked, so a negative mode passes this test. The byte cast below
        // then keeps just the low eight bits of the int.
        if (mode > ParameterOffsets.pd(12))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(mode), "NXP.EmergencyBallasts.Standard-NXP.EmergencyBallasts.HID"));
        }

        // The cast to byte truncates, so the range check above is what keeps the written value
        // meaningful.
        byte modeValue = (byte)mode;

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11), (byte)ParameterOffsets.pd(6), new byte[] { modeValue }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current mode.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReadMode(CommunicationMessage message)
    {
        // The raw byte is stored without a range check, so a device value above pd(12) is reported
        // as it is.
        _mode = message.Data[0];
        OnFeatureChanged(_mode);
    }

    /// <summary>
    /// Reads the active dim level from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestPolarity(NetworkNode node)
    {
        // This requests two bytes starting at offset pd(7). ReceiveActiveDimLevel indexes Data[0]
        // and Data[1], so the length and the decoder must agree.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(7), 2, ReceiveActiveDimLevel, node);
    }

    /// <summary>
    /// Writes the active dim level to the device.
    /// </summary>
    /// <param name="activeDimLevel">The brightness level to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        // The lower bound is vj(1) and the upper bound is pd(13). Values outside this range are
        // rejected before any bank is unlocked, so a bad argument leaves the device untouched.
        if (activeDimLevel < ParameterOffsets.vj(1) ||
            activeDimLevel > ParameterOffsets.pd(13))
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(activeDimLevel), string.Format(FeatureGenericStrings.Script_Integer_Range,
                ParameterOffsets.pd(13))));
        }

        byte[] dimLevelArray = new byte[2];
        // Byte 0 takes the high part (shifted right by pd(9), then masked with pd(12)) and byte 1
        // the low part. The matching Receive method reads them back in the same order, so both
        // sides must change together.
        dimLevelArray[0] =
            (byte)((activeDimLevel >> ParameterOffsets.pd(9)) &
            ParameterOffsets.pd(12));
        dimLevelArray[1] =
            (byte)(activeDimLevel & ParameterOffsets.pd(12));

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(7), dimLevelArray, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current active dim level value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceiveActiveDimLevel(CommunicationMessage message)
    {
        // The value is rebuilt as the first byte shifted left by pd(9) plus the second byte, so
        // Data[0] is the high part and Data[1] the low part. This must stay the inverse of the
        // split in ApplyActiveDimLevel.
        _activeDimLevel = (message.Data[0] <<
                           ParameterOffsets.pd(9)) +
                           message.Data[1];
        OnFeatureChanged(_activeDimLevel);
    }

    /// <summary>
    /// Reads the inactive dim level from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestFadeOnTime(NetworkNode node)
    {
        // The length of 2 means this read covers offset pd(9) and the byte after it. Those are the
        // two bytes ApplyInactiveDimLevel writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(9), 2,
            ReceiveInactiveDimLevel, node);
    }

    /// <summary>
    /// Writes the inactive dim level to the device.
    /// </summary>
    /// <param name="inactiveDimLevel">The brightness level to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        // This uses the same bounds as the active dim level, so both levels share one valid range.
        if (inactiveDimLevel < ParameterOffsets.vj(1) ||
            inactiveDimLevel > ParameterOffsets.pd(13))
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(inactiveDimLevel), string.Format(FeatureGenericStrings.Script_Integer_Range,
                ParameterOffsets.pd(13))));
        }

        byte[] dimLevelArray = new byte[2];
        // The low part is assigned before the high part here, but the resulting layout is the same
        // as for the active dim level: index 0 holds the high part and index 1 the low part.
        dimLevelArray[1] =
                (byte)(inactiveDimLevel & ParameterOffsets.pd(12));
        dimLevelArray[0] =
            (byte)((inactiveDimLevel >> ParameterOffsets.pd(9)) &
            ParameterOffsets.pd(12));

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(9), dimLevelArray, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current inactive dim level value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceiveInactiveDimLevel(CommunicationMessage message)
    {
        // This reverses the two-byte split in ApplyInactiveDimLevel. Data must hold at least two
        // bytes, which the request for two bytes at offset pd(9) is meant to supply.
        _inactiveDimLevel = (message.Data[0] <<
                             ParameterOffsets.pd(9)) +
                             message.Data[1];
        OnFeatureChanged(_inactiveDimLevel);
    }

    /// <summary>
    /// Reads the polarity from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestHoldOffDelay(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(3), 1,
            ReceivePolarity, node);
    }

    /// <summary>
    /// Writes the polarity to the device.
    /// </summary>
    /// <param name="polarity">The polarity to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyPolarity(int polarity, NetworkNode node)
    {
        // Polarity is stored as a single byte that must be exactly 0 or 1. Any other value throws
        // before the bank is touched.
        if (polarity != 0 &&
            polarity != 1)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(polarity), "NXP.LCPInputSignalPolarity.ActiveLow-NXP.LCPInputSignalPolarity.ActiveHigh"));
        }

        byte polarityValue = (byte)polarity;
        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(3),
            new byte[] { polarityValue }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current polarity value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceivePolarity(CommunicationMessage message)
    {
        // The raw byte is reported as read. Values other than 0 or 1 are not filtered on the way
        // in.
        _polarity = message.Data[0];
        OnFeatureChanged(_polarity);
    }

    /// <summary>
    /// Reads the fade on time from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestFadeOffTime(NetworkNode node)
    {
        // This is a one-byte read at offset pd(14), the same location ApplyFadeOnTime writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(14), 1,
            ReceiveFadeOnTime, node);

    }

    /// <summary>
    /// Writes the fade on time to the device.
    /// </summary>
    /// <param name="fadeOnTime">The value to write for fade on time.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        // The upper bound pd(15) must fit in one byte, because the value is written as a single
        // byte after a truncating cast.
        if (fadeOnTime < 0 ||
            fadeOnTime > ParameterOffsets.pd(15))
        {
            throw new ArgumentException(
                   string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                   nameof(fadeOnTime), string.Format(FeatureGenericStrings.Script_Integer_Range,
                   ParameterOffsets.pd(15))));
        }
        // The check above has already limited the range, so this cast does not drop any meaningful
        // bits as long as pd(15) fits in a byte.
        byte fadeOnTimeValue = (byte)fadeOnTime;
        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11), (byte)ParameterOffsets.pd(14),
                    new byte[] { fadeOnTimeValue }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current fade on time value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceiveFadeOnTime(CommunicationMessage message)
    {
        _fadeOnTime = message.Data[0];
        OnFeatureChanged(_fadeOnTime);

    }

    /// <summary>
    /// Reads the hold off delay from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestSwitchOffDelay(NetworkNode node)
    {
        // This reads two bytes at offset pd(16), the pair ApplyHoldOffDelay writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(16), 2,
            ReadHoldOffDelay, node);
    }

    /// <summary>
    /// Writes the hold off delay to the device.
    /// </summary>
    /// <param name="holdOffDelay">The delay to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        // The hold-off and switch-off delays share the upper bound pd(17) and are both stored in
        // two bytes, high part first.
        if (holdOffDelay < 0 ||
            holdOffDelay > ParameterOffsets.pd(17))
        {
            throw new ArgumentException(
                   string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                   nameof(holdOffDelay), string.Format(FeatureGenericStrings.Script_Integer_Range,
                   ParameterOffsets.pd(17))));
        }

        // The value is split into high and low parts the same way as the dim levels.
        // ReadHoldOffDelay reassembles it with the matching shift.
        byte[] holdOffDelayArray = new byte[2];
        holdOffDelayArray[1] =
                (byte)(holdOffDelay & ParameterOffsets.pd(12));
        holdOffDelayArray[0] =
            (byte)((holdOffDelay >> ParameterOffsets.pd(9)) &
            ParameterOffsets.pd(12));

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(16), holdOffDelayArray, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current hold off delay value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReadHoldOffDelay(CommunicationMessage message)
    {
        // Data[0] is the high part and Data[1] the low part, which mirrors the write order in
        // ApplyHoldOffDelay.
        _holdOffDelay = (message.Data[0] <<
                            ParameterOffsets.pd(9)) +
                            message.Data[1];
        OnFeatureChanged(_holdOffDelay);
    }

    /// <summary>
    /// Reads the fade off time from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestInactiveDimLevel(NetworkNode node)
    {
        // This is a one-byte read at offset pd(18), the location ApplyFadeOffTime writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(18), 1,
            ReceiveFadeOffTime, node);
    }

    /// <summary>
    /// Writes the fade off time to the device.
    /// </summary>
    /// <param name="fadeOffTime">The value to write for fade off time.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyFadeOffTime(int fadeOffTime, NetworkNode node)
    {

        // Fade off time uses the same limit pd(15) as fade on time.
        if (fadeOffTime < 0 ||
            fadeOffTime > ParameterOffsets.pd(15))
        {
            throw new ArgumentException(
                   string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                   nameof(fadeOffTime), string.Format(FeatureGenericStrings.Script_Integer_Range,
                   ParameterOffsets.pd(15))));
        }
        byte fadeOffTimeValue = (byte)fadeOffTime;

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
           (byte)ParameterOffsets.pd(18),
            new byte[] { fadeOffTimeValue }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current fade off time value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceiveFadeOffTime(CommunicationMessage message)
    {
        _fadeOffTime = message.Data[0];
        OnFeatureChanged(_fadeOffTime);
    }

    /// <summary>
    /// Reads the switch off delay from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestEnableOutputOff(NetworkNode node)
    {
        // This reads two bytes at offset pd(19), the pair ApplySwitchOffDelay writes.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(19), 2,
            ReceiveSwitchOffDelay, node);
    }

    /// <summary>
    /// Writes the switch off delay to the device.
    /// </summary>
    /// <param name="switchOffDelay">The delay to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplySwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        if (switchOffDelay < 0 ||
            switchOffDelay > ParameterOffsets.pd(17))
        {
            throw new ArgumentException(
                   string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                   nameof(switchOffDelay), string.Format(FeatureGenericStrings.Script_Integer_Range,
                   ParameterOffsets.pd(17))));
        }
        // The encoding is the same two-byte, high-part-first layout used for the hold-off delay.
        byte[] switchOffDelayArray = new byte[2];
        switchOffDelayArray[1] =
                (byte)(switchOffDelay & ParameterOffsets.pd(12));
        switchOffDelayArray[0] =
            (byte)((switchOffDelay >> ParameterOffsets.pd(9)) &
            ParameterOffsets.pd(12));
        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
           (byte)ParameterOffsets.pd(19), switchOffDelayArray, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current switch off delay value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReceiveSwitchOffDelay(CommunicationMessage message)
    {
        // This reverses the split in ApplySwitchOffDelay.
        _switchOffDelay = (message.Data[0] <<
                            ParameterOffsets.pd(9)) +
                            message.Data[1];
        OnFeatureChanged(_switchOffDelay);
    }

    /// <summary>
    /// Reads the output off control from the device.
    /// </summary>
    /// <param name="node">Node to operate with.</param>
    protected override void RequestPolarityBank(NetworkNode node)
    {
        // This is a one-byte read at offset pd(20), the location of the output off control flag.
        ReadMemoryBank((ushort)ParameterOffsets.pd(11),
            (byte)ParameterOffsets.pd(20), 1,
            ReadOutputOffControl, node);
    }

    /// <summary>
    /// Writes the output off control to the device.
    /// </summary>
    /// <param name="enableOutputOff">The value to write to the device.</param>
    /// <param name="node">Node to operate with.</param>
    protected override void ApplyEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        // The flag is written as 1 or 0. ReadOutputOffControl treats any non-zero byte as true.
        byte enableOutputOffValue = (byte)(enableOutputOff ? 0x1 : 0x0);

        UnlockMemoryBank((ushort)ParameterOffsets.pd(11), node);
        WriteMemoryBank((ushort)ParameterOffsets.pd(11),
           (byte)ParameterOffsets.pd(20),
            new byte[] { enableOutputOffValue }, node);
        LockMemoryBank((ushort)ParameterOffsets.pd(11), node);
    }

    /// <summary>
    /// Updates the driver's current output off control value.
    /// </summary>
    /// <param name="message"> Communication message to process </param>
    protected override void ReadOutputOffControl(CommunicationMessage message)
    {
        // Any non-zero stored byte is reported as enabled.
        _enableOutputOff = message.Data[0] > 0;
        OnFeatureChanged(_enableOutputOff);
    }
    #endregion
}
