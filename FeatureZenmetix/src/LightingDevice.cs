using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// <para>This device keeps its lighting settings in a single configuration memory bank.</para>
///</summary>
internal class LightingDevice : MemoryBankDevice
{
    public LightingDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// This function returns all memory banks used by this feature.
    /// </summary>
    /// <returns>The memory bank ids</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This device reports a single bank, the one that holds all of its lighting settings.
        List<ushort> usedMB = new List<ushort>();
        usedMB.Add((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank);
        return usedMB;
    }

    /// <summary>
    /// This function will read the Enabled value on the device.
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        // This reads one byte at offset 0, and the reply is routed to the enabled handler.
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 0, 1, HandleEnabledMessage, node);
    }

    /// <summary>
    /// This function sets the Enabled value on the specific node.
    /// </summary>
    /// <param name="enabled">Boolean switch value</param>
    /// <param name="node">The network node</param>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        bool enabledValue = enabled;
        // The flag is stored as a single byte, 1 for true and 0 for false.
        byte value = enabledValue ? (byte)1 : (byte)0;
        // Every write is bracketed by unlocking and relocking the bank, in that order. The write
        // at offset 0 is issued only after the unlock request, and the bank is relocked straight
        // after. The same pattern repeats in every setter below.
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 0, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the Enabled value
    /// </summary>
    /// <param name="message">The get Enabled message</param>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled, not just 1. This keeps reads tolerant of other
        // values stored at offset 0.
        _enabled = message.Data[0] > 0;
        InvokeEnabledCallback(_enabled);
    }

    /// <summary>
    /// This function will read the Mode value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadMode(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 3, 1, HandleModeMessage, node);
    }

    /// <summary>
    /// This function sets the Mode value on the specific node.
    /// </summary>
    /// <param name="mode">The mode value</param>
    /// <param name="node">The network node</param>
    protected override void WriteMode(int mode, NetworkNode node)
    {
        int modeValue = mode;
        // Only the upper bound is checked before the value is narrowed to a single byte. Values up
        // to 255 pass through unchanged.
        if (modeValue > byte.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Mode", FeatureGenericStrings.ModeEnumRange));
        }
        byte value = (byte)mode;
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 3, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the Mode value
    /// </summary>
    /// <param name="message">The get Mode message</param>
    protected override void HandleModeMessage(CommunicationMessage message)
    {
        // The raw byte is passed to listeners without any range check, so the value is always
        // between 0 and 255.
        _mode = message.Data[0];
        InvokeModeCallback(_mode);
    }

    /// <summary>
    /// This function will read the ActiveDimLevel value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadPolarity(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 9, 2, HandleActiveDimLevelMessage, node);
    }

    /// <summary>
    /// This function sets the ActiveDimLevel value on the specific node.
    /// </summary>
    /// <param name="activeDimLevel">Unsigned 12-bit value. Valid range: 1-4095</param>
    /// <param name="node">The network node</param>
    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        int activeDimLevelValue = activeDimLevel;
        // Zero is rejected here, so the lowest level that can be written is 1, while the two-byte
        // field could hold up to 65535. The non-short-circuit | makes no difference here because
        // both sides are plain comparisons.
        if ((activeDimLevelValue < 1) | (activeDimLevelValue > 4095))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "ActiveDimLevel", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 1, 4095)));
        }
        byte[] values = new byte[2];
        // The value is split big-endian into two bytes. The cast to byte keeps only the low eight
        // bits of each masked result, so values[0] holds bits 8-11 and values[1] holds bits 0-7.
        // For example, 1000 is written as 0x03, 0xE8.
        values[0] = (byte)((activeDimLevel >> 8) & ((1 << 12) - 1));
        values[1] = (byte)(activeDimLevel & ((1 << 12) - 1));
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 9, values, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the ActiveDimLevel value
    /// </summary>
    /// <param name="message">The get ActiveDimLevel message</param>
    protected override void HandleActiveDimLevelMessage(CommunicationMessage message)
    {
        // This reassembles the two bytes big-endian, matching how the write side splits them. For
        // example, 0x03, 0xE8 gives 3 * 256 + 232 = 1000. The result is at most 65535 because each
        // byte is 0-255.
        _activeDimLevel = (message.Data[0] << 8) + message.Data[1];
        InvokeActiveDimLevelCallback(_activeDimLevel);
    }

    /// <summary>
    /// This function will read the InactiveDimLevel value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadFadeOnTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 11, 2, HandleInactiveDimLevelMessage, node);
    }

    /// <summary>
    /// This function sets the InactiveDimLevel value on the specific node.
    /// </summary>
    /// <param name="inactiveDimLevel">Unsigned 12-bit value. Valid range: 1-4095</param>
    /// <param name="node">The network node</param>
    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        int inactiveDimLevelValue = inactiveDimLevel;
        // The same 1-4095 window applies as for the active dim level. The check runs before the
        // bank is unlocked, so a rejected value leaves the bank untouched.
        if ((inactiveDimLevelValue < 1) | (inactiveDimLevelValue > 4095))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "InactiveDimLevel", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 1, 4095)));
        }
        byte[] values = new byte[2];
        // This uses the same big-endian split as the active dim level, but at offset 11. For
        // example, 4095 is written as 0x0F, 0xFF.
        values[0] = (byte)((inactiveDimLevel >> 8) & ((1 << 12) - 1));
        values[1] = (byte)(inactiveDimLevel & ((1 << 12) - 1));
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 11, values, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the InactiveDimLevel value
    /// </summary>
    /// <param name="message">The get InactiveDimLevel message</param>
    protected override void HandleInactiveDimLevelMessage(CommunicationMessage message)
    {
        // The high byte comes first, so 0x0F, 0xFF reads back as 4095.
        _inactiveDimLevel = (message.Data[0] << 8) + message.Data[1];
        InvokeInactiveDimLevelCallback(_inactiveDimLevel);
    }

    /// <summary>
    /// This function will read the Polarity value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadHoldOffDelay(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 20, 1, HandlePolarityMessage, node);
    }

    /// <summary>
    /// This function sets the Polarity value on the specific node.
    /// </summary>
    /// <param name="polarity">Polarity value, 0 or 1</param>
    /// <param name="node">The network node</param>
    protected override void WritePolarity(int polarity, NetworkNode node)
    {
        int polarityValue = polarity;
        // Only 0 and 1 pass this check, so the cast below never loses bits.
        switch (polarityValue)
        {
            case 0:
                break;
            case 1:
                break;
            default:
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Polarity", FeatureGenericStrings.PolarityDynamicEnumRange));
        }
        byte value = (byte)polarity;
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 20, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the Polarity value
    /// </summary>
    /// <param name="message">The get Polarity message</param>
    protected override void HandlePolarityMessage(CommunicationMessage message)
    {
        // The stored byte is forwarded as is. The write side only ever stores 0 or 1, but a read
        // reports whatever the device holds.
        _polarity = message.Data[0];
        InvokePolarityCallback(_polarity);
    }

    /// <summary>
    /// This function will read the FadeOnTime value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadFadeOffTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 14, 1, HandleFadeOnTimeMessage, node);
    }

    /// <summary>
    /// This function sets the FadeOnTime value on the specific node.
    /// </summary>
    /// <param name="fadeOnTime">Unsigned 8-bit value. Valid range: 0-255</param>
    /// <param name="node">The network node</param>
    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        int fadeOnTimeValue = fadeOnTime;
        // The 0-255 range matches one byte exactly, so the cast below is lossless for every
        // accepted value.
        if ((fadeOnTimeValue < 0) | (fadeOnTimeValue > 255))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FadeOnTime", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 0, 255)));
        }
        byte value = (byte)fadeOnTime;
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 14, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the FadeOnTime value
    /// </summary>
    /// <param name="message">The get FadeOnTime message</param>
    protected override void HandleFadeOnTimeMessage(CommunicationMessage message)
    {
        // The fade-on byte at offset 14 is forwarded unchanged, in the range 0-255.
        _fadeOnTime = message.Data[0];
        InvokeFadeOnTimeCallback(_fadeOnTime);
    }

    /// <summary>
    /// This function will read the HoldOffDelay value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 16, 2, HandleHoldOffDelayMessage, node);
    }

    /// <summary>
    /// This function sets the HoldOffDelay value on the specific node.
    /// </summary>
    /// <param name="holdOffDelay">Unsigned value. Valid range: 0-4095</param>
    /// <param name="node">The network node</param>
    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        int holdOffDelayValue = holdOffDelay;
        if ((holdOffDelayValue < 0) | (holdOffDelayValue > 4095))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "HoldOffDelay", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 0, 4095)));
        }
        byte[] values = new byte[2];
        // The high byte goes to offset 16 and the low byte to offset 17. The range check above
        // guarantees the high byte is at most 0x0F. For example, 300 is written as 0x01, 0x2C.
        values[0] = (byte)((holdOffDelay >> 8) & ((1 << 12) - 1));
        values[1] = (byte)(holdOffDelay & ((1 << 12) - 1));
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 16, values, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the HoldOffDelay value
    /// </summary>
    /// <param name="message">The get HoldOffDelay message</param>
    protected override void HandleHoldOffDelayMessage(CommunicationMessage message)
    {
        // This uses the same big-endian decode as the write side. For example, 0x01, 0x2C reads as
        // 256 + 44 = 300.
        _holdOffDelay = (message.Data[0] << 8) + message.Data[1];
        InvokeHoldOffDelayCallback(_holdOffDelay);
    }

    /// <summary>
    /// This function will read the FadeOffTime value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadFadeOffSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 18, 1, HandleFadeOffTimeMessage, node);
    }

    /// <summary>
    /// This function sets the FadeOffTime value on the specific node.
    /// </summary>
    /// <param name="fadeOffTime">Unsigned 8-bit value. Valid range: 0-255</param>
    /// <param name="node">The network node</param>
    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
    {
        int fadeOffTimeValue = fadeOffTime;
        // As with the fade-on time, the accepted range fits one byte, so the cast cannot truncate.
        if ((fadeOffTimeValue < 0) | (fadeOffTimeValue > 255))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FadeOffTime", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 0, 255)));
        }
        byte value = (byte)fadeOffTime;
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 18, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the FadeOffTime value
    /// </summary>
    /// <param name="message">The get FadeOffTime message</param>
    protected override void HandleFadeOffTimeMessage(CommunicationMessage message)
    {
        // The fade-off byte at offset 18 is forwarded unchanged, in the range 0-255.
        _fadeOffTime = message.Data[0];
        InvokeFadeOffTimeCallback(_fadeOffTime);
    }

    /// <summary>
    /// This function will read the SwitchOffDelay value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadSwitchOffSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 22, 2, HandleSwitchOffDelayMessage, node);
    }

    /// <summary>
    /// This function sets the SwitchOffDelay value on the specific node.
    /// </summary>
    /// <param name="switchOffDelay">Unsigned value. Valid range: 0-4095</param>
    /// <param name="node">The network node</param>
    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        int switchOffDelayValue = switchOffDelay;
        if ((switchOffDelayValue < 0) | (switchOffDelayValue > 4095))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SwitchOffDelay", string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 0, 4095)));
        }
        byte[] values = new byte[2];
        // The high byte goes to offset 22 and the low byte to offset 23. For example, 4095 is
        // written as 0x0F, 0xFF.
        values[0] = (byte)((switchOffDelay >> 8) & ((1 << 12) - 1));
        values[1] = (byte)(switchOffDelay & ((1 << 12) - 1));
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 22, values, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the SwitchOffDelay value
    /// </summary>
    /// <param name="message">The get SwitchOffDelay message</param>
    protected override void HandleSwitchOffDelayMessage(CommunicationMessage message)
    {
        // The high byte is first. A stored 0x00, 0x00 reads as 0, which the write side accepts as
        // a valid delay.
        _switchOffDelay = (message.Data[0] << 8) + message.Data[1];
        InvokeSwitchOffDelayCallback(_switchOffDelay);
    }

    /// <summary>
    /// This function will read the EnableOutputOff value on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadOutputOffEnable(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 24, 1, HandleEnableOutputOffMessage, node);
    }

    /// <summary>
    /// This function sets the EnableOutputOff value on the specific node.
    /// </summary>
    /// <param name="enableOutputOff">Boolean switch value</param>
    /// <param name="node">The network node</param>
    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        bool enableOutputOffValue = enableOutputOff;
        byte value = enableOutputOffValue ? (byte)1 : (byte)0;
        UnlockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
        WriteMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, 24, new byte[1] { value }, node);
        LockMemoryBank((ushort)MemoryBanks.ZENMETIXHardwiredConfigurationMemoryBank, node);
    }

    /// <summary>
    /// This function represents the get handler for the EnableOutputOff value
    /// </summary>
    /// <param name="message">The get EnableOutputOff message</param>
    protected override void HandleEnableOutputOffMessage(CommunicationMessage message)
    {
        // As with the enabled flag, any nonzero byte at offset 24 reads back as true.
        _enableOutputOff = message.Data[0] > 0;
        InvokeEnableOutputOffCallback(_enableOutputOff);
    }
}
