/*
 * Maps a Zenmetix dimmer's light-source settings onto fields of a single setup memory bank on a
 * network node. Each Read method asks for one or two bytes at a fixed offset and passes a handler,
 * which decodes those bytes, stores the result in a base-class field and raises the matching
 * change notification. Each Write method checks the value's range, encodes it and places one write
 * between an unlock and a lock of the same bank. Two-byte values are sent and received most
 * significant byte first.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using DataLayerExtensions;
using FeatureGenerics;

/// <summary>
/// Implementation of DimmerDeviceBase for the Zenmetix variant group.
/// </summary>
internal class DimmerDevice : DimmerDeviceBase
{
    #region constructor

    /// <summary>
    /// Hands the communication manager to the base class, whose memory-bank helpers do all the
    /// device traffic used below.
    /// </summary>
    public DimmerDevice(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion

    #region memorybank methods

    public override List<UInt16> UsedMemoryBanks()
    {
        // Only the setup bank is reported, which is the one bank every read and write in this
        // class addresses.
        return new List<UInt16>() { (UInt16)Memory.ZenmetixSetupMemory };
    }

    #endregion

    #region service methods implementation
    protected override void ReadEnabled(NetworkNode node)
    {
        // Requests the single enabled byte; HandleEnabledMessage turns it into a bool.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceEnabled, 1, HandleEnabledMessage, node);
    }
    protected override void WriteEnabled(Boolean enabled, NetworkNode node)
    {
        // Encodes true as 0x01 and false as 0x00.
        byte on = (byte)(enabled ? 0x01 : 0x00);

        // Every write here runs unlock, write, lock in that order, so the bank is locked again
        // once the single-field write has been issued.
        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceEnabled, new Byte[1] { on }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadMode(NetworkNode node)
    {
        // Reads the one-byte mode field; HandleModeMessage stores it as is.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceMode, 1, HandleModeMessage, node);
    }
    protected override void WriteMode(Int32 mode, NetworkNode node)
    {
        // Values above 0xFF would not fit the one-byte field, so they are rejected before the bank
        // is unlocked.
        if (mode > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "mode", "0x00..0xFF"));
        }
        // The narrowing cast keeps the low 8 bits of mode.
        byte Mode = (byte)mode;

        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceMode, new Byte[1] { Mode }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadPolarity(NetworkNode node)
    {
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourcePolarity, 1, HandlePolarityMessage, node);
    }

    protected override void WritePolarity(Int32 polarity, NetworkNode node)
    {
        // Only 0 and 1 pass, so the byte written is always 0x00 or 0x01.
        if(0 > polarity || polarity > 1)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "polarity", string.Format("0x00, 0x01"))); 
        }
        byte Polarity = (byte)polarity;
		
        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourcePolarity, new Byte[1] { Polarity }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadFadeOnTime(NetworkNode node)
    {
        // Fade times are single bytes, so one byte is read.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceFadeOnTime, 1, HandleFadeOnTimeMessage, node);
    }
    protected override void WriteFadeOnTime(Int32 fadeOnTime, NetworkNode node)
    {
        // Fade-on time must fit one byte (0..255); an out-of-range value throws before anything is
        // sent to the node.
        if( 0 > fadeOnTime || fadeOnTime > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOnTime", string.Format("0x00..0xFF")));
        }
        byte FadeOnTime = (byte)fadeOnTime;

        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceFadeOnTime, new Byte[1] { FadeOnTime }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadFadeOffTime(NetworkNode node)
    {
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceFadeOffTime, 1, HandleFadeOffTimeMessage, node);
    }

    protected override void WriteFadeOffTime(Int32 fadeOffTime, NetworkNode node)
    {
        // The same one-byte range as the fade-on time applies to the fade-off time.
        if( 0 > fadeOffTime || fadeOffTime > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOffTime", string.Format("0x00..0xFF")));
        }
        byte FadeOffTime = (byte)fadeOffTime;

        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceFadeOffTime, new Byte[1] { FadeOffTime }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadActiveDimLevel(NetworkNode node)
    {
        // Dim levels are two-byte fields, so two bytes are read starting at this offset and
        // HandleActiveDimLevelMessage reassembles them.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceActiveDimLevel, 2, HandleActiveDimLevelMessage, node);
    }

    protected override void WriteActiveDimLevel(Int32 activeDimLevel, NetworkNode node)
    {
        // Accepts 0..2500; the message shows the upper bound as hex, so 2500 formatted with X4
        // appears as 0x09C4.
        if (0.0 > activeDimLevel || activeDimLevel > 2500)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "activeDimLevel", string.Format("0x0000..0x{0:X4}", 2500)));
        }
        byte[] _value = new byte[2];

        // MSB first
        _value[0] = (byte)(((uint)activeDimLevel >> 8) & 0x0FFF);
        // Splits the value into a high byte and a low byte, and each byte cast keeps only the low
        // 8 bits; for 2500 (0x09C4) this gives _value = {0x09, 0xC4}.
        _value[1] = (byte)(((uint)activeDimLevel) & 0x0FFF);
        
        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        // The two-byte array is written from the active dim level offset, so the low byte lands at
        // the following address.
        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceActiveDimLevel, _value, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadInactiveDimLevel(NetworkNode node)
    {
         ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceInactiveDimLevel, 2, HandleInactiveDimLevelMessage, node);
    }
    protected override void WriteInactiveDimLevel(Int32 inactiveDimLevel, NetworkNode node)
    {
        // Uses the same 0..2500 range and two-byte encoding as the active dim level.
        if (0.0 > inactiveDimLevel || inactiveDimLevel > 2500)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "inactiveDimLevel", string.Format("0x0000..0x{0:X4}", 2500)));
        }
        byte[] _value = new byte[2];
        
        // MSB first
        _value[0] = (byte)(((uint)inactiveDimLevel >> 8) & 0x0FFF);
        // For example, 1000 (0x03E8) is stored as {0x03, 0xE8}.
        _value[1] = (byte)(((uint)inactiveDimLevel) & 0x0FFF);

        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceInactiveDimLevel, _value, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadHoldOffDelay(NetworkNode node)
    {
        // Reads two bytes, matching the two-byte write in WriteHoldOffDelay.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceHoldOffDelay, 2, HandleHoldOffDelayMessage, node);
    }
    protected override void WriteHoldOffDelay(Int32 holdOffDelay, NetworkNode node)
    {
        // Hold-off delay shares the 0..2500 range and the most-significant-byte-first layout used
        // for dim levels.
        if (0.0 > holdOffDelay || holdOffDelay > 2500)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "holdOffDelay", string.Format("0x0000..0x{0:X4}", 2500)));
        }
        byte[] _value = new byte[2];
        
        // MSB first
        _value[0] = (byte)(((uint)holdOffDelay >> 8) & 0x0FFF);
        _value[1] = (byte)(((uint)holdOffDelay) & 0x0FFF);
		
        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceHoldOffDelay, _value, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
        // Reads two bytes, matching the two-byte write in WriteSwitchOffDelay.
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceSwitchOffDelay, 2, HandleSwitchOffDelayMessage, node);
    }
    protected override void WriteSwitchOffDelay(Int32 switchOffDelay, NetworkNode node)
    {
        // Switch-off delay uses the same 0..2500 range and two-byte big-endian layout.
        if (0.0 > switchOffDelay || switchOffDelay > 2500)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "switchOffDelay", string.Format("0x0000..0x{0:X4}", 2500)));
        }
        byte[] _value = new byte[2];
        
        // MSB first
        _value[0] = (byte)(((uint)switchOffDelay >> 8) & 0x0FFF);
        _value[1] = (byte)(((uint)switchOffDelay) & 0x0FFF);
		
        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceSwitchOffDelay, _value, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }
    protected override void ReadEnableOutputOff(NetworkNode node)
    {
        ReadMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (byte)ZenmetixSetupOffset.LightSourceEnableOutputOff, 1, HandleEnableOutputOffMessage, node);
    }
    protected override void WriteEnableOutputOff(Boolean enableOutputOff, NetworkNode node)
    {
        // Encodes the flag as 0x01 or 0x00, like WriteEnabled.
        byte _enableOutputOff = (byte)(enableOutputOff ? 0x01 : 0x00);

        UnlockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);

        WriteMemoryBank((UInt16)Memory.ZenmetixSetupMemory, (Byte)ZenmetixSetupOffset.LightSourceEnableOutputOff, new Byte[1] { _enableOutputOff }, node);

        LockMemoryBank((UInt16)Memory.ZenmetixSetupMemory, node);
    }

    #endregion

    #region responses

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled, not only 0x01.
        _enabled = message.Data[0] > 0;

        // The field is set before the notification is raised, so it already holds the new value
        // when OnEnabledChanged runs.
        OnEnabledChanged(_enabled);
    }
    protected override void HandleModeMessage(CommunicationMessage message)
    {
        // The raw byte is stored as the mode without further checks, so values 0..255 can arrive
        // here.
        _mode = message.Data[0];

        OnModeChanged(_mode);
    }
    protected override void HandlePolarityMessage(CommunicationMessage message)
    {
        // The device byte is taken as the polarity directly; only the write path limits it to 0 or
        // 1.
        _polarity = message.Data[0];

        OnPolarityChanged(_polarity);
    }
    protected override void HandleFadeOnTimeMessage(CommunicationMessage message)
    {
        _fadeOnTime = message.Data[0];

        OnFadeOnTimeChanged(_fadeOnTime);
    }
    protected override void HandleFadeOffTimeMessage(CommunicationMessage message)
    {
        _fadeOffTime = message.Data[0];

        OnFadeOffTimeChanged(_fadeOffTime);
    }
    /// <summary>
    /// Rebuilds the 16-bit value as the reverse of the write encoding: {0x09, 0xC4} gives (0x09
    /// &lt;&lt; 8) + 0xC4 = 2500.
    /// </summary>
    protected override void HandleActiveDimLevelMessage(CommunicationMessage message)
    {
        // response MSB first
        _activeDimLevel = (message.Data[0] << 8) + message.Data[1];

        OnActiveDimLevelChanged(_activeDimLevel);
    }
    /// <summary>
    /// Decodes the same way as the active dim level, with the first byte as the high byte.
    /// </summary>
    protected override void HandleInactiveDimLevelMessage(CommunicationMessage message)
    {
        // response MSB first
        _inactiveDimLevel = (message.Data[0] << 8) + message.Data[1];

        OnInactiveDimLevelChanged(_inactiveDimLevel);
    }
    /// <summary>
    /// Decodes the two-byte hold-off delay with the high byte first; {0x03, 0xE8} yields 1000.
    /// </summary>
    protected override void HandleHoldOffDelayMessage(CommunicationMessage message)
    {
        // response MSB first
        _holdOffDelay = (message.Data[0] << 8) + message.Data[1];

        OnHoldOffDelayChanged(_holdOffDelay);
    }
    /// <summary>
    /// Decodes the two-byte switch-off delay with the high byte first, as written by
    /// WriteSwitchOffDelay.
    /// </summary>
    protected override void HandleSwitchOffDelayMessage(CommunicationMessage message)
    {
        // response MSB first
        _switchOffDelay = (message.Data[0] << 8) + message.Data[1];

        OnSwitchOffDelayChanged(_switchOffDelay);
    }
    protected override void HandleEnableOutputOffMessage(CommunicationMessage message)
    {
        // As with the enabled flag, any nonzero byte reads as true.
        _enableOutputOff = message.Data[0] > 0;

        OnEnableOutputOffChanged(_enableOutputOff);
    }

    #endregion
}
