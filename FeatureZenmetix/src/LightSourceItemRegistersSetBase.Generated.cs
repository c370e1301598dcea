using System;
using System.Collections.Generic;

using FeatureGenerics;

/// <summary>
/// Configures one lighting output by reading and writing single fields of one memory bank on a
/// network node. Every field lives in the bank returned by UsedMemoryBanks, and each write method
/// follows the same unlock, write, relock sequence.
/// </summary>
internal class LightingConfigurator : MemoryBankNodeBase
{
    public LightingConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gets a list of all banks that are used by this configurator
    /// </summary>
    public override List<ushort> UsedMemoryBanks ()
    {
        // This bank is the only one reported here, and every read and write in this class
        // addresses the same bank. A field moved to another bank must be listed here too.
        return new List<ushort> { (ushort)ConfigConstants.pd(11) };
    }

    #region Enabled support

    /// <summary>
    /// Retrieve the enabled state from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadEnabled (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(5),
                       (byte)ConfigConstants.pd(0),
                       ei,
                       node);
    }

    /// <summary>
    /// Sets the enabled state on devices
    /// </summary>
    /// <param name="enabled">The enabled to set</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteEnabled (bool enabled, NetworkLayout.NetworkNode node)
    {
        // The flag is stored as one of two constant byte values rather than as a raw bool.
        // OnEnabledReceived turns the byte back into a bool by comparing it with a threshold, so
        // the two constants must stay on the correct sides of that threshold.
        var onValue = (byte)(enabled ? ConfigConstants.pd(0) : ConfigConstants.pd(1));
        var bank = (ushort)ConfigConstants.pd(11);

        // The bank is unlocked before the write and relocked right after it. Keep that order; a
        // write issued outside the unlocked window is not covered by the unlock. If
        // WriteMemoryBank throws, LockMemoryBank is not reached, because nothing here wraps the
        // write in a try/finally.
        UnlockMemoryBank(bank, node);

        // The buffer length and the index it is written at both come from ConfigConstants, so the
        // size of the write follows those constants and not a literal.
        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = onValue;

        // The offset passed here must match the offset used by ReadEnabled, or a read will not
        // return what was written.
        WriteMemoryBank(bank, (byte)ConfigConstants.pd(5), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the enabled Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnEnabledReceived (CommLayerInterface.CommunicationMessage message)
    {
        // Any stored byte above the threshold counts as enabled, so values the device stores other
        // than the two written by WriteEnabled still map to a bool.
        _enabled = message.Data[ConfigConstants.pd(1)] > (uint)ConfigConstants.pd(1);
        ei(_enabled);
    }
    #endregion

    #region Mode support
    /// <summary>
    /// Retrieve the mode from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadMode (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(6),
                       (byte)ConfigConstants.pd(0),
                       ej,
                       node);
    }

    /// <summary>
    /// Sets the mode on devices
    /// </summary>
    /// <param name="mode">The mode to set; 1 byte.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteMode (int mode, NetworkLayout.NetworkNode node)
    {
        // Only an upper bound is checked for the mode. The value is then truncated to a single
        // byte by the cast below.
        if (mode > ConfigConstants.pd(12))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4478), StringResources.pa(4473)));

        byte byteMode = (byte)mode;
        var bank = (ushort)ConfigConstants.pd(11);

        UnlockMemoryBank(bank, node);

        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = byteMode;

        WriteMemoryBank(bank, (byte)ConfigConstants.pd(6), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the mode Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnModeReceived (CommLayerInterface.CommunicationMessage message)
    {
        _mode = message.Data[ConfigConstants.pd(1)];
        ei(_mode);
    }
    #endregion

    #region ActiveDimLevel support
    /// <summary>
    /// Retrieve a level from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadPolarity (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(7),
                       (byte)ConfigConstants.pd(2),
                       el,
                       node);
    }

    /// <summary>
    /// Sets the active dim level on devices
    /// </summary>
    /// <param name="activeDimLevel">The activeDimLevel to set; 2 bytes.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteActiveDimLevel (int activeDimLevel, NetworkLayout.NetworkNode node)
    {
        // Both dim levels share the same bounds, which come from ConfigConstants. The message
        // reports the upper bound so the caller can see the allowed maximum.
        if (activeDimLevel > ConfigConstants.pd(13) || activeDimLevel < ConfigConstants.vj(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4465), string.Format(StringResources.pa(4450), ConfigConstants.pd(13))));

        var values = new byte[ConfigConstants.pd(2)];
        var bank = (ushort)ConfigConstants.pd(11);

        // The value is split into two bytes, high part first: it is shifted right and masked for
        // the first byte, and masked alone for the second. The matching Received handler shifts
        // the first byte back left and adds the second, so both sides must keep the same shift,
        // mask and byte order.
        values[ConfigConstants.pd(1)] = (byte)(activeDimLevel >> ConfigConstants.pd(9) & ConfigConstants.pd(12));
        values[ConfigConstants.pd(0)] = (byte)(activeDimLevel & ConfigConstants.pd(12));

        // Unlike the one-byte writers, this method builds the buffer before unlocking, which keeps
        // the time the bank spends unlocked short. The order of unlock, write and lock is still
        // the same.
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConfigConstants.pd(7), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the active dim level Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnActiveDimLevelReceived (CommLayerInterface.CommunicationMessage message)
    {
        // The value is rebuilt from two bytes, high byte first, mirroring WriteActiveDimLevel.
        // Data must hold at least two bytes, or indexing throws.
        _activeDimLevel = (message.Data[ConfigConstants.pd(1)] << ConfigConstants.pd(9)) + message.Data[ConfigConstants.pd(0)];

        ej(_activeDimLevel);
    }
    #endregion

    #region InactiveDimLevel support
    /// <summary>
    /// Retrieve the inactive dim level from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadInactiveDimLevel (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(9),
                       (byte)ConfigConstants.pd(2),
                       em,
                       node);
    }

    /// <summary>
    /// Sets the inactive dim level on devices
    /// </summary>
    /// <param name="inactiveDimLevel">The inactiveDimLevel to set; 2 bytes.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteInactiveDimLevel (int inactiveDimLevel, NetworkLayout.NetworkNode node)
    {
        // This uses the same range rule and byte layout as the active dim level. The only
        // differences are the offset and the message resource.
        if (inactiveDimLevel > ConfigConstants.pd(13) || inactiveDimLevel < ConfigConstants.vj(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4442), string.Format(StringResources.pa(4425), ConfigConstants.pd(13))));

        var values = new byte[ConfigConstants.pd(2)];
        var bank = (ushort)ConfigConstants.pd(11);

        values[ConfigConstants.pd(1)] = (byte)(inactiveDimLevel >> ConfigConstants.pd(9) & ConfigConstants.pd(12));
        values[ConfigConstants.pd(0)] = (byte)(inactiveDimLevel & ConfigConstants.pd(12));

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConfigConstants.pd(9), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the inactive dim level Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnInactiveDimLevelReceived (CommLayerInterface.CommunicationMessage message)
    {
        _inactiveDimLevel = (message.Data[ConfigConstants.pd(1)] << ConfigConstants.pd(9)) + message.Data[ConfigConstants.pd(0)];

        ek(_inactiveDimLevel);
    }
    #endregion

    #region Polarity support
    /// <summary>
    /// Retrieve a setting from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadFadeOnTime (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(3),
                       (byte)ConfigConstants.pd(0),
                       en,
                       node);
    }

    /// <summary>
    /// Sets the polarity on devices
    /// </summary>
    /// <param name="polarity">The polarity to set; 1 byte.</param>
    /// <param name="node">The node to use.</param>
    protected override void WritePolarity (int polarity, NetworkLayout.NetworkNode node)
    {
        // Polarity accepts exactly two values, zero and one constant. Any other value is rejected
        // before the bank is unlocked, so a rejected call leaves the device untouched.
        if (polarity != 0 && polarity != ConfigConstants.pd(0))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4417), StringResources.pa(4408)));

        byte bytePolarity = (byte)polarity;
        var bank = (ushort)ConfigConstants.pd(11);

        UnlockMemoryBank(bank, node);

        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = bytePolarity;

        WriteMemoryBank(bank, (byte)ConfigConstants.pd(3), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the polarity Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnPolarityReceived (CommLayerInterface.CommunicationMessage message)
    {
        _polarity = message.Data[ConfigConstants.pd(1)];

        el(_polarity);
    }
    #endregion

    #region FadeOnTime support
    /// <summary>
    /// Retrieve a setting from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadFadeOffTime (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(14),
                       (byte)ConfigConstants.pd(0),
                       eo,
                       node);
    }

    /// <summary>
    /// Sets the fade on time on devices
    /// </summary>
    /// <param name="fadeOnTime">The fadeOnTime to set; 1 byte.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteFadeOnTime (int fadeOnTime, NetworkLayout.NetworkNode node)
    {
        // Both fade times share this range check. Because the check comes first, an out-of-range
        // value throws before any unlock is sent.
        if (fadeOnTime > ConfigConstants.pd(15) || fadeOnTime < ConfigConstants.pd(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4402), string.Format(StringResources.pa(4391), ConfigConstants.pd(15))));

        // The cast to byte keeps only the low eight bits. This is only lossless while the upper
        // bound from ConfigConstants fits in one byte.
        byte byteFadeOnTime = (byte)fadeOnTime;
        var bank = (ushort)ConfigConstants.pd(11);

        UnlockMemoryBank(bank, node);

        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = byteFadeOnTime;

        WriteMemoryBank(bank, (byte)ConfigConstants.pd(14), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the fade on time Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnFadeOnTimeReceived (CommLayerInterface.CommunicationMessage message)
    {
        _fadeOnTime = message.Data[ConfigConstants.pd(1)];

        em(_fadeOnTime);
    }
    #endregion

    #region HoldOffDelay support
    /// <summary>
    /// Retrieve the hold off delay from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadHoldOffDelay (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(16),
                       (byte)ConfigConstants.pd(2),
                       ep,
                       node);
    }

    /// <summary>
    /// Sets the hold off delay on devices
    /// </summary>
    /// <param name="holdOffDelay">The holdOffDelay to set; 2 bytes.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteHoldOffDelay (int holdOffDelay, NetworkLayout.NetworkNode node)
    {
        // Both delays share these bounds and the same two-byte, high-first layout used by the dim
        // levels.
        if (holdOffDelay > ConfigConstants.pd(17) || holdOffDelay < ConfigConstants.pd(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4383), string.Format(StringResources.pa(4370), ConfigConstants.pd(17))));

        var values = new byte[ConfigConstants.pd(2)];
        var bank = (ushort)ConfigConstants.pd(11);

        values[ConfigConstants.pd(1)] = (byte)(holdOffDelay >> ConfigConstants.pd(9) & ConfigConstants.pd(12));
        values[ConfigConstants.pd(0)] = (byte)(holdOffDelay & ConfigConstants.pd(12));

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConfigConstants.pd(16), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the hold off delay Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnHoldOffDelayReceived (CommLayerInterface.CommunicationMessage message)
    {
        // The value is rebuilt high byte first, matching WriteHoldOffDelay. Data must contain at
        // least two bytes.
        _holdOffDelay = (message.Data[ConfigConstants.pd(1)] << ConfigConstants.pd(9)) + message.Data[ConfigConstants.pd(0)];

        en(_holdOffDelay);
    }
    #endregion

    #region FadeOffTime support
    /// <summary>
    /// Retrieve the fade off time from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadFadeOffTimeBank (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(18),
                       (byte)ConfigConstants.pd(0),
                       OnFadeOffTimeReceived,
                       node);
    }

    /// <summary>
    /// Sets the fade off time on devices
    /// </summary>
    /// <param name="fadeOffTime">The fadeOffTime to set; 1 byte.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteFadeOffTime (int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        if (fadeOffTime > ConfigConstants.pd(15) || fadeOffTime < ConfigConstants.pd(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4362), string.Format(StringResources.pa(4350), ConfigConstants.pd(15))));

        byte byteFadeOffTime = (byte)fadeOffTime;
        var bank = (ushort)ConfigConstants.pd(11);

        UnlockMemoryBank(bank, node);

        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = byteFadeOffTime;

        WriteMemoryBank(bank, (byte)ConfigConstants.pd(18), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the fade off time Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnFadeOffTimeReceived (CommLayerInterface.CommunicationMessage message)
    {
        // This reads a single byte, so it stays consistent with WriteFadeOffTime, which stores one
        // byte at the same offset.
        _fadeOffTime = message.Data[ConfigConstants.pd(1)];

        eo(_fadeOffTime);
    }
    #endregion

    #region SwitchOffDelay support
    /// <summary>
    /// Retrieve the switch off delay from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadSwitchOffDelay (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(19),
                       (byte)ConfigConstants.pd(2),
                       OnSwitchOffDelayReceived,
                       node);
    }

    /// <summary>
    /// Sets the switch off delay on devices
    /// </summary>
    /// <param name="switchOffDelay">The switchOffDelay to set; 2 bytes.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteSwitchOffDelay (int switchOffDelay, NetworkLayout.NetworkNode node)
    {
        // This uses the same bounds as WriteHoldOffDelay. Changing one delay's range without
        // changing the other makes the two behave differently.
        if (switchOffDelay > ConfigConstants.pd(17) || switchOffDelay < ConfigConstants.pd(1))
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.pa(4342), string.Format(StringResources.pa(4327), ConfigConstants.pd(17))));

        var values = new byte[ConfigConstants.pd(2)];
        var bank = (ushort)ConfigConstants.pd(11);

        values[ConfigConstants.pd(1)] = (byte)(switchOffDelay >> ConfigConstants.pd(9) & ConfigConstants.pd(12));
        values[ConfigConstants.pd(0)] = (byte)(switchOffDelay & ConfigConstants.pd(12));

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConfigConstants.pd(19), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the switch off delay Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnSwitchOffDelayReceived (CommLayerInterface.CommunicationMessage message)
    {
        _switchOffDelay = (message.Data[ConfigConstants.pd(1)] << ConfigConstants.pd(9)) + message.Data[ConfigConstants.pd(0)];

        ep(_switchOffDelay);
    }
    #endregion

    #region EnableOutputOff support
    /// <summary>
    /// Retrieve the enable output off setting from the device
    /// </summary>
    /// <param name="node">The node to use.</param>
    protected override void ReadEnableOutputOff (NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigConstants.pd(11),
                       (byte)ConfigConstants.pd(20),
                       (byte)ConfigConstants.pd(0),
                       OnEnableOutputOffReceived,
                       node);
    }

    /// <summary>
    /// Sets the enable output off setting on devices
    /// </summary>
    /// <param name="enableOutputOff">The enableOutputOff to set; 1 byte.</param>
    /// <param name="node">The node to use.</param>
    protected override void WriteEnableOutputOff (bool enableOutputOff, NetworkLayout.NetworkNode node)
    {
        // This uses the same two-constant encoding as WriteEnabled. OnEnableOutputOffReceived
        // decodes it with the same threshold, so all three must stay in step.
        var onValue = (byte)(enableOutputOff ? ConfigConstants.pd(0) : ConfigConstants.pd(1));
        var bank = (ushort)ConfigConstants.pd(11);

        UnlockMemoryBank(bank, node);

        var values = new byte[ConfigConstants.pd(0)];
        values[ConfigConstants.pd(1)] = onValue;

        WriteMemoryBank(bank, (byte)ConfigConstants.pd(20), values, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Handles the enable output off Read MemoryBank response
    /// </summary>
    /// <param name="message">The message to process</param>
    protected override void OnEnableOutputOffReceived (CommLayerInterface.CommunicationMessage message)
    {
        // As with the enabled flag, any byte above the threshold reads back as true.
        _enableOutputOff = message.Data[ConfigConstants.pd(1)] > (uint)ConfigConstants.pd(1);

        ej(_enableOutputOff);
    }
    #endregion
}
