using FeatureGenerics;
using System;
using System.Collections.Generic;

/// <summary>
/// Reads and writes the dimmer settings stored in the extended memory bank.
/// </summary>
internal class DimmerConfiguration : GenericMemoryGroup
{
    /// <summary>
    /// Creates the dimmer configuration group.
    /// </summary>
    /// <param name="commManager">An interface that allows communication between devices.</param>
    public DimmerConfiguration(CommLayer.ICommunicationManager commManager) : base(commManager)
    { }

    /// <summary>
    /// Gets all memory banks that are used by this group.
    /// </summary>
    /// <returns>A list of all the memory banks that are used by this group.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This group only touches the extended bank, so that bank is the only one reported here.
        return new List<ushort> { (ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX };
    }

    #region Enable

    /// <summary>
    /// Reads the Enable property.
    /// </summary>
    protected override void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        // The element index constant is passed as the third argument. The handler then reads the
        // flag at that same index in the returned data, so the two must stay in step.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OFF_DELAY_MSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_ENABLE_MAD, HandleEnabledMessage, node);
    }

    /// <summary>
    /// Writes the Enable property.
    /// </summary>
    protected override void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The flag is written as the device's own enable or disable code rather than as 1 or 0, so
        // reads and writes agree with the device's encoding.
        byte val = (byte)(enabled ? ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_ENABLE_ENABLE : ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_ENABLE_DISABLE);
        // The bank is unlocked before each write and locked again straight after it, so each
        // setting is written in its own unlock, write, lock sequence and the bank is locked again
        // between calls.
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        // Single-byte settings are sent as a two-byte field: a don't-care filler first, then the
        // value. The read handler takes the value from the element index, so the value's slot in
        // this array has to match that index.
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OFF_DELAY_MSB_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Enable
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleEnabledMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Any stored byte above the disable value reads as enabled, not just the exact enable
        // value, so a device that stores another non-zero code still reports true.
        _enabled = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_ENABLE_MAD] > (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_ENABLE_DISABLE;
        // The cached field is set before the event is raised, so listeners that read it see the
        // new value.
        OnEnabledRead(_enabled);
    }

    #endregion Enable

    #region Mode

    /// <summary>
    /// Reads the Mode property.
    /// </summary>
    protected override void ReadMode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OFF_DELAY_LSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_MODE_MAD, ModeMemoryBankRead, node);
    }

    /// <summary>
    /// Writes the Mode property.
    /// </summary>
    protected override void WriteMode(int mode, NetworkLayout.NetworkNode node)
    {
        // A value above the maximum throws before the bank is unlocked, so a rejected argument
        // never leaves the bank unlocked.
        if (mode > (int)ZenmetixAcModeVals.ZENMETIX_AC_MODE_MAX)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(mode), $"{(int)ZenmetixAcModeVals.ZENMETIX_AC_MODE_MIN}-{(int)ZenmetixAcModeVals.ZENMETIX_AC_MODE_MAX}"));
        }

        // Values up to the checked maximum fit in a byte without losing bits.
        byte val = (byte)mode;
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OFF_DELAY_LSB_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Mode
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void ModeMemoryBankRead(CommLayerInterface.CommunicationMessage message)
    {
        // The mode is stored as the raw byte with no translation, so it uses the same numbering
        // that the write sends.
        _mode = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_MODE_MAD];
        OnModeRead(_mode);
    }

    #endregion Mode

    #region Active Dim Level

    /// <summary>
    /// Reads the Active Dim Level property.
    /// </summary>
    protected override void ReadPolarity(NetworkLayout.NetworkNode node)
    {
        // Two-byte settings are read as a whole data field, because the high and low bytes sit at
        // separate element indexes within it.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OPERATING_MODE_MSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH, HandleActiveDimLevelMessage, node);
    }

    /// <summary>
    /// Writes the Active Dim Level property.
    /// </summary>
    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkLayout.NetworkNode node)
    {
        // Both bounds are checked before anything is sent, so the split into high and low bytes
        // below only ever sees a value in the device's range.
        if (activeDimLevel > (int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_ACT_LVL_MAX || activeDimLevel < (int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_ACT_LVL_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(activeDimLevel), $"{(int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_ACT_LVL_MIN}-{(int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_ACT_LVL_MAX}"));
        }

        // The buffer is sized to the full data field and indexed by the element positions, so the
        // byte order on the wire is set by those constants, not by the order of these two lines.
        byte[] buffer = new byte[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH];
        // High byte: shifted right and masked. For example, with a shift of 8 and a mask of 0xFF,
        // a level of 300 gives 1 here and 44 in the low byte.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_MSB_MAD] = (byte)((activeDimLevel >> (int)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_MSB_SHIFT_RIGHT) & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_MSB_MASK);
        // Low byte: only the masked low bits are kept, so the high bits go solely into the high
        // byte slot.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_LSB_MAD] = (byte)(activeDimLevel & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_LSB_MASK);
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_OPERATING_MODE_MSB_MAD, buffer, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Active Dim Level
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleActiveDimLevelMessage(CommLayerInterface.CommunicationMessage message)
    {
        // This rebuilds the value by reversing the write split. With a shift of 8, a high byte of
        // 1 and a low byte of 44 give 256 + 44 = 300. The left shift here has to match the right
        // shift used when writing.
        _activeDimLevel = (message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_MSB_MAD] << (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_MSB_SHIFT_LEFT) + message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ACTIVE_DIM_LEVEL_LSB_MAD];
        OnActiveDimLevelRead(_activeDimLevel);
    }

    #endregion Active Dim Level

    #region Inactive Dim Level

    /// <summary>
    /// Reads the Inactive Dim Level property.
    /// </summary>
    protected override void ReadFadeOnTime(NetworkLayout.NetworkNode node)
    {
        // The inactive level is read as a whole field, for the same reason as the active level:
        // its high and low bytes sit at separate element indexes.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_DELAY_LSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH, HandleInactiveDimLevelMessage, node);
    }

    /// <summary>
    /// Writes the Inactive Dim Level property.
    /// </summary>
    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkLayout.NetworkNode node)
    {
        // The inactive level has its own minimum and maximum, separate from the active level's
        // range.
        if (inactiveDimLevel > (int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_INACT_LVL_MAX || inactiveDimLevel < (int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_INACT_LVL_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(inactiveDimLevel), $"{(int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_INACT_LVL_MIN}-{(int)ZenmetixAcActLvlVals.ZENMETIX_AC_CRT_LOAD_INACT_LVL_MAX}"));
        }

        byte[] buffer = new byte[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH];
        // The split is the same as for the active level, but with the inactive level's own shift
        // and mask constants.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_MSB_MAD] = (byte)((inactiveDimLevel >> (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_MSB_SHIFT_RIGHT) & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_MSB_MASK);
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_LSB_MAD] = (byte)(inactiveDimLevel & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_LSB_MASK);
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_DELAY_LSB_MAD, buffer, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Inactive Dim Level
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleInactiveDimLevelMessage(CommLayerInterface.CommunicationMessage message)
    {
        // This must mirror the inactive level's write split, using the left shift that matches its
        // right shift.
        _inactiveDimLevel = (message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_MSB_MAD] << (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_MSB_SHIFT_LEFT) + message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_INACTIVE_DIM_LEVEL_LSB_MAD];
        OnInactiveDimLevelRead(_inactiveDimLevel);
    }

    #endregion Inactive Dim Level

    #region Polarity

    /// <summary>
    /// Reads the Polarity property.
    /// </summary>
    protected override void ReadHoldOffDelay(NetworkLayout.NetworkNode node)
    {
        // Polarity is a single byte, so only the element index is passed, as for the other
        // one-byte settings.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_DELAY_MSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_POLARITY_MAD, HandlePolarityMessage, node);
    }

    /// <summary>
    /// Writes the Polarity property.
    /// </summary>
    protected override void WritePolarity(int polarity, NetworkLayout.NetworkNode node)
    {
        // Polarity is not a range. Only the two phase-control codes are accepted, and the message
        // lists them with a slash to show that it is a choice.
        if (polarity != (int)ZenmetixAcPolVals.ZENMETIX_AC_PHASE_CTRL_LDR && polarity != (int)ZenmetixAcPolVals.ZENMETIX_AC_PHASE_CTRL_TRLNG)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(polarity), $"{(int)ZenmetixAcPolVals.ZENMETIX_AC_PHASE_CTRL_LDR}/{(int)ZenmetixAcPolVals.ZENMETIX_AC_PHASE_CTRL_TRLNG}"));
        }

        // Only the two accepted codes reach this cast, so no value is truncated.
        byte val = (byte)polarity;
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_DELAY_MSB_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Polarity
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandlePolarityMessage(CommLayerInterface.CommunicationMessage message)
    {
        // The raw code is stored unchanged, so it compares directly against the two accepted
        // values.
        _polarity = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_POLARITY_MAD];
        OnPolarityRead(_polarity);
    }

    #endregion Polarity

    #region Fade On Time

    /// <summary>
    /// Reads the Fade On Time property.
    /// </summary>
    protected override void ReadFadeOffTime(NetworkLayout.NetworkNode node)
    {
        // Fade on time is one byte, taken from its element index in the returned data.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_FADE_ON_TIME_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_FADE_ON_TIME_MAD, HandleFadeOnTimeMessage, node);
    }

    /// <summary>
    /// Writes the Fade On Time property.
    /// </summary>
    protected override void WriteFadeOnTime(int fadeOnTime, NetworkLayout.NetworkNode node)
    {
        // Fade on and fade off share one range, so changing those limits changes both settings.
        if (fadeOnTime > (int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MAX || fadeOnTime < (int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(fadeOnTime), $"{(int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MIN}-{(int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MAX}"));
        }

        // Values in the checked range fit in one byte.
        byte val = (byte)fadeOnTime;
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_FADE_ON_TIME_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Fade On Time
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleFadeOnTimeMessage(CommLayerInterface.CommunicationMessage message)
    {
        // The value is taken as one byte with no scaling, so it is in the same units that the
        // write sends.
        _fadeOnTime = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_FADE_ON_TIME_MAD];
        OnFadeOnTimeRead(_fadeOnTime);
    }

    #endregion Fade On Time

    #region Hold Off Delay

    /// <summary>
    /// Reads the Hold Off Delay property.
    /// </summary>
    protected override void ReadSwitchOffDelay(NetworkLayout.NetworkNode node)
    {
        // The hold-off delay is two bytes, so the whole data field is read.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_HOLD_OFF_TIME_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH, HoldOffDelayMemoryBanklRead, node);
    }

    /// <summary>
    /// Writes the Hold Off Delay property.
    /// </summary>
    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkLayout.NetworkNode node)
    {
        // The hold-off delay is checked against the time-length limits before the bank is
        // unlocked.
        if (holdOffDelay > (int)ZenmeTixAcHldFFdlVals.ZENMETIX_AC_TIME_LEN_MAX || holdOffDelay < (int)ZenmeTixAcHldFFdlVals.ZENMETIX_AC_TIME_LEN_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(holdOffDelay), $"{(int)ZenmeTixAcHldFFdlVals.ZENMETIX_AC_TIME_LEN_MIN}-{(int)ZenmeTixAcHldFFdlVals.ZENMETIX_AC_TIME_LEN_MAX}"));
        }

        byte[] buffer = new byte[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH];
        // The high byte is shifted and masked with the hold-off constants, which have to match the
        // left shift the handler uses.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_MSB_MAD] = (byte)((holdOffDelay >> (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_MSB_SHIFT_RIGHT) & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_MSB_MASK);
        // The low byte keeps only the masked low bits.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_LSB_MAD] = (byte)(holdOffDelay & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_LSB_MASK);
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_HOLD_OFF_TIME_MAD, buffer, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Hold Off Delay
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HoldOffDelayMemoryBanklRead(CommLayerInterface.CommunicationMessage message)
    {
        // High byte shifted left plus low byte. This is the reverse of the write split.
        _holdOffDelay = (message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_MSB_MAD] << (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_MSB_SHIFT_LEFT) + message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_HOLD_OFF_TIME_LSB_MAD];
        OnHoldOffDelayRead(_holdOffDelay);
    }

    #endregion Hold Off Delay

    #region Fade Off Time

    /// <summary>
    /// Reads the Fade Off Time property.
    /// </summary>
    protected override void ReadFadeOffTimeValue(NetworkLayout.NetworkNode node)
    {
        // Fade off time is one byte, taken from its element index in the returned data.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_FADE_OFF_TIME_MSB_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_FADE_OFF_TIME_MAD, HandleFadeOffTimeMessage, node);
    }

    /// <summary>
    /// Writes the Fade Off Time property.
    /// </summary>
    protected override void WriteFadeOffTime(int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        // This uses the same range as fade on time.
        if (fadeOffTime > (int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MAX || fadeOffTime < (int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(fadeOffTime), $"{(int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MIN}-{(int)ZenmetixAcFadeOnOffTmVals.ZENMETIX_AC_FADE_TM_MAX}"));
        }

        // Values in the checked range fit in one byte.
        byte val = (byte)fadeOffTime;
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_FADE_OFF_TIME_MSB_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Fade Off Time
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleFadeOffTimeMessage(CommLayerInterface.CommunicationMessage message)
    {
        // The raw byte is stored unchanged.
        _fadeOffTime = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_FADE_OFF_TIME_MAD];
        OnFadeOffTimeRead(_fadeOffTime);
    }

    #endregion Fade Off Time

    #region Switch-off Delay

    /// <summary>
    /// Reads the Switch-off Delay property.
    /// </summary>
    protected override void ReadSwitchOffDelayValue(NetworkLayout.NetworkNode node)
    {
        // The switch-off delay is two bytes, so the whole data field is read.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_NOMINAL_VALUE_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH, HandleSwitchOffDelayMessage, node);
    }

    /// <summary>
    /// Writes the Switch-off Delay property.
    /// </summary>
    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkLayout.NetworkNode node)
    {
        // Both the lower and upper switch-off delay limits are checked before the bank is
        // unlocked.
        if (switchOffDelay > (int)ZenmetixAcSwitchOffDelayVals.ZENMETIX_AC_OFF_DELAY_MAX || switchOffDelay < (int)ZenmetixAcSwitchOffDelayVals.ZENMETIX_AC_OFF_DELAY_MIN)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(switchOffDelay), $"{(int)ZenmetixAcSwitchOffDelayVals.ZENMETIX_AC_OFF_DELAY_MIN}-{(int)ZenmetixAcSwitchOffDelayVals.ZENMETIX_AC_OFF_DELAY_MAX}"));
        }

        byte[] buffer = new byte[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_LENGTH];
        // High byte, using the switch-off delay's own shift and mask.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_MSB_MAD] = (byte)((switchOffDelay >> (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_MSB_SHIFT_RIGHT) & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_MSB_MASK);
        // Low byte, keeping only the masked low bits.
        buffer[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_LSB_MAD] = (byte)(switchOffDelay & (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_LSB_MASK);
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_ON_NOMINAL_VALUE_MAD, buffer, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Switch-off Delay
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void HandleSwitchOffDelayMessage(CommLayerInterface.CommunicationMessage message)
    {
        // High and low bytes are put back together here. This must reverse the switch-off delay
        // write split.
        _switchOffDelay = (message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_MSB_MAD] << (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_MSB_SHIFT_LEFT) + message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_SWITCH_OFF_DELAY_LSB_MAD];
        OnSwitchOffDelayRead(_switchOffDelay);
    }

    #endregion Switch-off Delay

    #region Enable Output Off

    /// <summary>
    /// Reads the Enable Output Off property.
    /// </summary>
    protected override void ReadEnableOutputOff(NetworkLayout.NetworkNode node)
    {
        // This is a single-byte flag, so only its element index is passed.
        ReadMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_SWITCH_ON_HOLD_OFF_MAD, (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ENABLE_OUTPUT_OFF_MAD, EnableOutputOffMemoryBankRead, node);
    }

    /// <summary>
    /// Writes the Enable Output Off property.
    /// </summary>
    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkLayout.NetworkNode node)
    {
        bool enable = enableOutputOff;
        // The device's own enable and disable codes are written, not 1 or 0.
        byte val = (byte)(enable ? ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ENABLE_OUTPUT_OFF_ENABLE : ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ENABLE_OUTPUT_OFF_DISABLE);
        UnlockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
        WriteMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, (byte)ZenmetixMemAdr.ZENMETIX_EXT_MEMORY_BANK_INSTANCE_SWITCH_ON_HOLD_OFF_MAD, new byte[] { (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_DATA_FIELD_DONT_CARE, val }, node);
        LockMemoryBank((ushort)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_INDEX, node);
    }

    /// <summary>
    /// Used to handle the CallBack from the memory Bank Read.
    /// For the Property Enable Output Off
    /// </summary>
    /// <param name="message">The message from the memory bank read.</param>
    protected override void EnableOutputOffMemoryBankRead(CommLayerInterface.CommunicationMessage message)
    {
        // As with the main enable flag, any byte above the disable code reads as true.
        _enableOutputOff = message.Data[(byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ENABLE_OUTPUT_OFF_MAD] > (byte)ZenmetixBT.ZENMETIX_EXT_MEMORY_BANK_ELEMENT_AC_ENABLE_OUTPUT_OFF_DISABLE;
        OnEnableOutputOffRead(_enableOutputOff);
    }

    #endregion Enable Output Off
}
