using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using DeviceLayerInterface.Devices.LightSourceControllers;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;

class DimmerConfiguration : MemoryBankDeviceBase
{
    public DimmerConfiguration(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns the MemoryBanks used by this feature
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Every read and write in this class targets this one bank. A new field stored elsewhere
        // must also be listed here.
        return new List<ushort>
        {
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL
        };
    }

    /// <summary>
    /// Issues the command to read the enabled state.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        // The size requested must match what HandleGetEnabled reads, which is one byte at index 0.
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.ENABLED_D7D0, (byte)EepromWordSize.ONE_BYTE, HandleGetEnabled, node);
    }


    /// <summary>
    /// Unlocks the memory bank, writes the enabled state and locks the memory bank again.
    /// </summary>
    /// <param name="enabled">The enabled state to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreEnabled(bool enabled, NetworkNode node)
    {
        // A bool maps to one of the two BIT values, so this store never throws on its argument.
        byte enabledBit = (byte) (enabled ? BIT.VALUE_1 : BIT.VALUE_0);
        // The bank is unlocked before the write and locked right after it. Every store in this
        // class follows the same sequence, so a new field should keep the unlock, write, lock
        // order.
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL, 
            (byte) AutoLightControlAddress.ENABLED_D7D0, 
            new byte[] { enabledBit },
            node);
        // Locking again after each single write keeps the bank locked between stores. Each store
        // is therefore self-contained and can be called in any order.
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    
    /// <summary>
    /// Handles the read enabled state.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetEnabled(CommunicationMessage message)
    {
        // Any non-zero byte counts as enabled, not just the value StoreEnabled writes. A stray bit
        // in the stored byte still reads as true.
        _enabled = message.Data[(int)ArrayIndex.INDEX_0] > (int)BIT.VALUE_0;
        NotifyEnabledChanged(_enabled);
    }

    /// <summary>
    /// Issues the command to read the operating mode.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadMode(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.MODE, (byte)EepromWordSize.ONE_BYTE, HandleGetMode, node);
    }


    /// <summary>
    /// Unlocks the memory bank, writes the operating mode and locks the memory bank again.
    /// </summary>
    /// <param name="mode">The operating mode to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreMode(int mode, NetworkNode node)
    {
        // Values outside the configured operating-mode range are rejected here. The error text
        // reports that range.
        if (mode < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_OPERATING_MODE_MIN
            || mode > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_OPERATING_MODE_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.operating_mode.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_OPERATING_MODE_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_OPERATING_MODE_MAX)));
        
        // The cast keeps only the low eight bits of the mode. The check above keeps values over
        // 0xFF from wrapping.
        byte modeByte = (byte)mode;
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.MODE,
            new byte[] { modeByte },
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }

    /// <summary>
    /// Handles the read operating mode.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetMode(CommunicationMessage message)
    {
        // The mode is taken as the raw unsigned byte, from 0 to 255, without any range check on
        // read.
        _mode = message.Data[(int)ArrayIndex.INDEX_0];
        NotifyModeChanged(_mode);
    }

    /// <summary>
    /// Issues the command to read the active dimming level.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadActiveDimLevel(NetworkNode node)
    {
        // Two bytes are requested because HandleGetActiveDimLevel reads indexes 0 and 1.
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.ACTIVE_DIMMING_LEVEL, (byte)EepromWordSize.TWO_BYTES, HandleGetActiveDimLevel, node);
    }
    

    /// <summary>
    /// Unlocks the memory bank, writes the active dimming level and locks the memory bank again.
    /// </summary>
    /// <param name="activeDimLevel">The active dimming level to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        // The active and inactive levels share one pair of limits. The check runs before the bank
        // is unlocked, so a rejected value causes no device traffic.
        if (activeDimLevel < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MIN
            || activeDimLevel > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.active_dimming_level.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MAX)));

        // Two-byte values go to the device high byte first: index 0 holds bits 15..8 and index 1
        // holds bits 7..0. For example, 300 (0x012C) is stored as { 0x01, 0x2C }.
        byte[] data = new byte[(int)EepromWordSize.TWO_BYTES];
        data[(int)ArrayIndex.INDEX_1] = (byte)(activeDimLevel & (byte)0xFF);
        data[(int)ArrayIndex.INDEX_0] = (byte)((activeDimLevel >> 8) & (byte)0xFF);
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.ACTIVE_DIMMING_LEVEL,
            data,
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Handles the read active dimming level.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetActiveDimLevel(CommunicationMessage message)
    {
        // The read reverses the big-endian layout used by StoreActiveDimLevel. For example, {
        // 0x01, 0x2C } becomes (1 << 8) + 44 = 300. The response must carry at least two data
        // bytes.
        _activeDimLevel = (message.Data[(int)ArrayIndex.INDEX_0] << 8) + message.Data[(int)ArrayIndex.INDEX_1];
        NotifyActiveDimLevelChanged(_activeDimLevel);
    }
    
    /// <summary>
    /// Issues the command to read the inactive dimming level.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadInactiveDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.INACTIVE_DIMMING_LEVEL, (byte)EepromWordSize.TWO_BYTES, HandleGetInactiveDimLevel, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the inactive dimming level and locks the memory bank again.
    /// </summary>
    /// <param name="inactiveDimLevel">The inactive dimming level to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        // Same limits as the active level. Throwing here happens before any unlock, so the bank
        // stays locked.
        if (inactiveDimLevel < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MIN
            || inactiveDimLevel > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.inactive_dimming_level.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_LIGHT_SENSOR_LEVEL_MAX)));

        // The buffer length follows the two-byte word size that ReadInactiveDimLevel also
        // requests. Both sides must stay in step.
        byte[] data = new byte[(int)EepromWordSize.TWO_BYTES];
        data[(int)ArrayIndex.INDEX_1] = (byte)(inactiveDimLevel & (byte)0xFF);
        data[(int)ArrayIndex.INDEX_0] = (byte)((inactiveDimLevel >> 8) & (byte)0xFF);
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.INACTIVE_DIMMING_LEVEL,
            data,
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Handles the read inactive dimming level.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetInactiveDimLevel(CommunicationMessage message)
    {
        // The read rebuilds the big-endian word written by StoreInactiveDimLevel, with the high
        // byte at index 0. For example, { 0x00, 0xFF } gives 255.
        _inactiveDimLevel = (message.Data[(int)ArrayIndex.INDEX_0] << 8) + message.Data[(int)ArrayIndex.INDEX_1];
        NotifyInactiveDimLevelChanged(_inactiveDimLevel);
    }
    
    /// <summary>
    /// Issues the command to read the polarity of the light level sensor.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadPolarity(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.POLARITY, (byte)EepromWordSize.ONE_BYTE, HandleGetPolarity, node);
    }
    

    /// <summary>
    /// Unlocks the memory bank, writes the polarity and locks the memory bank again.
    /// </summary>
    /// <param name="polarity">The polarity to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StorePolarity(int polarity, NetworkNode node)
    {
        // Only the literal values 0 and 1 are accepted. Anything else throws before the bank is
        // unlocked, so a rejected value leaves the device untouched.
        if(polarity == 0
            || polarity == 1)
        {
            byte polarityByte = (byte)polarity;
            UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
            WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.POLARITY,
            new byte[] { polarityByte },
            node);
            LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        }
        else
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.polarity.ToString(),
                string.Format("either {0} (Positive) or {1} (Negative)", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_POLARITY_POSITIVE, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_POLARITY_NEGATIVE)));            
    }
    

    /// <summary>
    /// Get the polarity of the light level sensor.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetPolarity(CommunicationMessage message)
    {
        // The polarity is taken as the raw byte. A value other than 0 or 1 from the device is
        // passed on unchanged.
        _polarity = message.Data[(int)ArrayIndex.INDEX_0];
        NotifyPolarityChanged(_polarity);
    }

    /// <summary>
    /// Issues the command to read the fade on time.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadFadeOnTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.FADE_ON_TIME, (byte)EepromWordSize.ONE_BYTE, HandleGetFadeOnTime, node);
    }


    /// <summary>
    /// Unlocks the memory bank, writes the fade on time and locks the memory bank again.
    /// </summary>
    /// <param name="fadeOnTime">The fade on time to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        // The fade on and fade off times share one pair of limits.
        if (fadeOnTime <(int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MIN
            || fadeOnTime > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.fade_on_time.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MAX)));

        // The fade time is written as a single byte. The cast keeps only the low eight bits, so
        // the range check above decides what values reach the device.
        byte fadeOnTimeByte = (byte)fadeOnTime;
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.FADE_ON_TIME,
            new byte[] { fadeOnTimeByte },
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Get the fade on time.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetFadeOnTime(CommunicationMessage message)
    {
        // The fade on time is taken as a single unsigned byte, from 0 to 255.
        _fadeOnTime = message.Data[(int)ArrayIndex.INDEX_0];
        NotifyFadeOnTimeChanged(_fadeOnTime);
    }

    /// <summary>
    /// Issues the command to read the hold off delay.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadHoldOffDelay(NetworkNode node)
    {
        // Two bytes are requested, matching the two-byte decoding in HandleGetHoldOffDelay.
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.HOLD_OFF_DELAY, (byte)EepromWordSize.TWO_BYTES, HandleGetHoldOffDelay, node);
    }
    

    /// <summary>
    /// Unlocks the memory bank, writes the hold off delay and locks the memory bank again.
    /// </summary>
    /// <param name="holdOffDelay">The hold off delay to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        // The check runs before the unlock, so an out-of-range delay never opens the bank.
        if (holdOffDelay < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_HOLD_OFF_DELAY_TIME_MIN
            || holdOffDelay > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_HOLD_OFF_DELAY_TIME_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.hold_off_delay.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_HOLD_OFF_DELAY_TIME_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_HOLD_OFF_DELAY_TIME_MAX)));

        // Only the low 16 bits are sent. The range check above is the only thing that stops larger
        // values from being cut down here.
        byte[] data = new byte[(int)EepromWordSize.TWO_BYTES];
        data[(int)ArrayIndex.INDEX_1] = (byte)(holdOffDelay & (byte)0xFF);
        data[(int)ArrayIndex.INDEX_0] = (byte)((holdOffDelay >> 8) & (byte)0xFF);
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.HOLD_OFF_DELAY,
            data,
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Get the hold off delay.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetHoldOffDelay(CommunicationMessage message)
    {
        // The read rebuilds the big-endian word written by StoreHoldOffDelay. Both bytes are
        // unsigned, so the result is never negative and at most 65535.
        _holdOffDelay = (message.Data[(int)ArrayIndex.INDEX_0] << 8) + message.Data[(int)ArrayIndex.INDEX_1];
        NotifyHoldOffDelayChanged(_holdOffDelay);
    }

    /// <summary>
    /// Issues the command to read the fade off time.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadFadeOffTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.FADE_OFF_TIME, (byte)EepromWordSize.ONE_BYTE, HandleGetFadeOffTime, node);
    }


    /// <summary>
    /// Unlocks the memory bank, writes the fade off time and locks the memory bank again.
    /// </summary>
    /// <param name="fadeOffTime">The fade off time to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreFadeOffTime(int fadeOffTime, NetworkNode node)
    {
        if (fadeOffTime < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MIN
            || fadeOffTime > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.fade_off_time.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_FADE_ON_OFF_TIME_MAX)));

        // Same single-byte encoding as the fade on time, and it shares that field's limits.
        byte fadeOffTimeByte = (byte)fadeOffTime;
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.FADE_OFF_TIME,
            new byte[] { fadeOffTimeByte },
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Get the fade off time.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetFadeOffTime(CommunicationMessage message)
    {
        // The fade off time is taken as a single unsigned byte, from 0 to 255.
        _fadeOffTime= message.Data[(int)ArrayIndex.INDEX_0];
        NotifyFadeOffTimeChanged(_fadeOffTime);
    }

    /// <summary>
    /// Issues the command to read the switch off delay.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
        // Two bytes are requested, matching the two-byte decoding in HandleGetSwitchOffDelay.
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.SWITCH_OFF_DELAY, (byte)EepromWordSize.TWO_BYTES, HandleGetSwitchOffDelay, node);
    }


    /// <summary>
    /// Unlocks the memory bank, writes the switch off delay and locks the memory bank again.
    /// </summary>
    /// <param name="switchOffDelay">The switch off delay to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        // The switch off delay has its own limits, separate from the hold off delay.
        if (switchOffDelay < (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_SWITCH_OFF_DELAY_TIME_MIN
            || switchOffDelay > (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_SWITCH_OFF_DELAY_TIME_MAX)
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, OperationMode.switch_off_delay.ToString(),
                string.Format("{0} and {1}", (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_SWITCH_OFF_DELAY_TIME_MIN, (int)FeatureLimits.OUTPUT_AUTO_LIGHT_CONTROL_SWITCH_OFF_DELAY_TIME_MAX)));

        // Only the low 16 bits are sent, with the high byte first. Values above 0xFFFF would lose
        // their upper bits, so the range check must come before this.
        byte[] data = new byte[(int)EepromWordSize.TWO_BYTES];
        data[(int)ArrayIndex.INDEX_1] = (byte)(switchOffDelay & (byte)0xFF);
        data[(int)ArrayIndex.INDEX_0] = (byte)((switchOffDelay >> 8) & (byte)0xFF);
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.SWITCH_OFF_DELAY,
            data,
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Get the switch off delay.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetSwitchOffDelay(CommunicationMessage message)
    {
        // The read rebuilds the big-endian word written by StoreSwitchOffDelay. For example, {
        // 0x02, 0x58 } gives 600.
        _switchOffDelay = (message.Data[(int)ArrayIndex.INDEX_0] << 8) + message.Data[(int)ArrayIndex.INDEX_1];
        NotifySwitchOffDelayChanged(_switchOffDelay);
    }

    /// <summary>
    /// Issues the command to read the enable output off state.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void ReadEnableOutputOff(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, (byte)AutoLightControlAddress.OUTPUT_OFF_FUNCTION_D7D0, (byte)EepromWordSize.ONE_BYTE, HandleGetEnableOutputOff, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the enable output off state and locks the memory bank again.
    /// </summary>
    /// <param name="enableOutputOff">The enable output off state to store.</param>
    /// <param name="node">The node to write to.</param>
    protected override void StoreEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        // A bool maps to exactly one of the two BIT values, so no range check is needed for this
        // field.
        byte enabledBit = (byte)(enableOutputOff ? BIT.VALUE_1 : BIT.VALUE_0);
        UnlockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
        WriteMemoryBank(
            (ushort)MemoryBank.AUTO_LIGHT_CONTROL,
            (byte)AutoLightControlAddress.OUTPUT_OFF_FUNCTION_D7D0,
            new byte[] { enabledBit },
            node);
        LockMemoryBank((ushort)MemoryBank.AUTO_LIGHT_CONTROL, node);
    }
    

    /// <summary>
    /// Get the enable output off state.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleGetEnableOutputOff(CommunicationMessage message)
    {
        // As with the enabled state, any non-zero byte reads as true.
        _enableOutputOff = message.Data[(int)ArrayIndex.INDEX_0] > (int)BIT.VALUE_0;
        NotifyEnableOutputOffChanged(_enableOutputOff);
    }
}
