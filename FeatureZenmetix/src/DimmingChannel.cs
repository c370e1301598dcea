/*
 * Reads and writes a dimming channel's settings on a network node by mapping each setting to an
 * offset and length in one memory bank; the bank number, offsets, lengths, limits and bit
 * arithmetic all come from ParameterTable entries. Each Request method asks the base class to read
 * a span of that bank and names the callback that receives the reply. Each Handle method decodes
 * the reply bytes, stores the result in a base-class field and raises the matching change
 * notification. Each Set method checks its argument, builds a byte array and writes it to the bank
 * between an unlock and a lock.
 */
using System.Collections.Generic;

internal class DimmingChannel : MemoryBankDevice
{
    public DimmingChannel(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    #region Read/Write

    /// <summary>
    /// Reports the single bank that every read and write in this class addresses, so this list and
    /// the methods below must use the same table entry.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ParameterTable.GetValue(11) };
    }

    /// <summary>
    /// The reply is handed to EnabledFeatureReceive rather than decoded here; decoding happens in
    /// HandleEnabledMessage.
    /// </summary>
    protected override void RequestEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(5), (byte)ParameterTable.GetValue(0), EnabledFeatureReceive, node);
    }

    protected override void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    { 
        // The "on" and "off" bytes are the values of table entries 0 and 1, and
        // HandleEnabledMessage compares against entry 1, so writing false and reading it back
        // yields false.
        byte enable = (byte)(enabled ? ParameterTable.GetValue(0) : ParameterTable.GetValue(1));            
        // The buffer length is entry 0 and the value sits at index entry 1, the same layout the
        // one-byte handlers read from.
        byte[] enableByte = new byte[ParameterTable.GetValue(0)];
        enableByte[ParameterTable.GetValue(1)] = enable;

        ushort bank = (ushort)ParameterTable.GetValue(11);
        byte start = (byte)ParameterTable.GetValue(5);

        // The write is bracketed by unlock and lock on the same bank, and the same order appears
        // in every Set method.
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, start, enableByte, node);
        LockMemoryBank(bank, node);
    }

    protected override void HandleEnabledMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Any stored byte greater than the "off" value counts as enabled, not only the exact "on"
        // value written by SetEnabled.
        _enabled = message.Data[ParameterTable.GetValue(1)] > (uint)ParameterTable.GetValue(1);
        EnabledFeatureChange(_enabled);
    }

    protected override void RequestMode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(6), (byte)ParameterTable.GetValue(0), ModeReceive, node);
    }

    protected override void SetMode(int mode, NetworkLayout.NetworkNode node)
    {
        // Only values above entry 12 are rejected here, and the exception is thrown before the
        // bank is unlocked, so a rejected mode sends nothing to the node.
        if (mode > ParameterTable.GetValue(12))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19930), StringTable.GetString(19935)));
        }

        byte[] modeByte = new byte[ParameterTable.GetValue(0)];
        // The int is cast to byte, so only its low eight bits reach the device.
        modeByte[ParameterTable.GetValue(1)] = (byte)mode;

        ushort bank = (ushort)ParameterTable.GetValue(11);
        byte start = (byte)ParameterTable.GetValue(6);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, start, modeByte, node);
        LockMemoryBank(bank, node);
    }

    protected override void HandleModeMessage(CommLayerInterface.CommunicationMessage message)
    {
        _mode = message.Data[ParameterTable.GetValue(1)];
        ModeChange(_mode);
    }

    protected override void RequestPolarity(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(7), (byte)ParameterTable.GetValue(2), PolarityReceive, node);
    }

    protected override void SetActiveDimLevel(int activeDimLevel, NetworkLayout.NetworkNode node)
    {
        // The lower bound comes from GetDouble while the upper bound comes from GetValue; the int
        // argument is compared against each as returned. The message text embeds the upper limit
        // through format string 19766.
        if (activeDimLevel < ParameterTable.GetDouble(1) || activeDimLevel > ParameterTable.GetValue(13))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19911), string.Format(StringTable.GetString(19766), ParameterTable.GetValue(13))));
        }

        // Two-byte values use a buffer of length entry 2; the single-byte settings use length
        // entry 0.
        byte[] activeDimLevelBytes = new byte[ParameterTable.GetValue(2)];

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        // The value is split into two bytes: the part masked with entry 12 goes to index entry 0,
        // and the part shifted right by entry 9 and then masked goes to index entry 1. The
        // matching handler reverses this exact split.
        activeDimLevelBytes[ParameterTable.GetValue(0)] = (byte)(activeDimLevel & ParameterTable.GetValue(12));
        activeDimLevelBytes[ParameterTable.GetValue(1)] = (byte)(activeDimLevel >> ParameterTable.GetValue(9) & ParameterTable.GetValue(12));
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(7), activeDimLevelBytes, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleActiveDimLevelMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Rebuilds the value by shifting Data at index entry 1 left by entry 9 and adding Data at
        // index entry 0, which undoes the split in SetActiveDimLevel; the cast on the next line
        // changes nothing because adl is already an int.
        int adl =  (message.Data[ParameterTable.GetValue(1)] << ParameterTable.GetValue(9)) + message.Data[ParameterTable.GetValue(0)];
        _activeDimLevel = (int)adl;
        ActiveDimLevelChange(_activeDimLevel);
    }

    protected override void RequestInactiveDimLevel(NetworkLayout.NetworkNode node)
    {
        // Reads a span of length entry 2 starting at offset entry 9, which is the offset
        // SetInactiveDimLevel writes to.
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(9), (byte)ParameterTable.GetValue(2), InactiveDimLevelReceive, node);
    }

    protected override void SetInactiveDimLevel(int inactiveDimLevel, NetworkLayout.NetworkNode node)
    {
        // Uses the same limits as SetActiveDimLevel but a different name and range text in the
        // exception message.
        if (inactiveDimLevel < ParameterTable.GetDouble(1) || inactiveDimLevel > ParameterTable.GetValue(13))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19774), string.Format(StringTable.GetString(19759), ParameterTable.GetValue(13))));
        }

        byte[] inactiveDimLevelBytes = new byte[ParameterTable.GetValue(2)];

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        // Same two-byte split as the active level, so HandleInactiveDimLevelMessage can rebuild
        // the value with the inverse shift and add.
        inactiveDimLevelBytes[ParameterTable.GetValue(0)] = (byte)(inactiveDimLevel & ParameterTable.GetValue(12));
        inactiveDimLevelBytes[ParameterTable.GetValue(1)] = (byte)(inactiveDimLevel >> ParameterTable.GetValue(9) & ParameterTable.GetValue(12));
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(9), inactiveDimLevelBytes, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleInactiveDimLevelMessage(CommLayerInterface.CommunicationMessage message)
    {
        int idl =  (message.Data[ParameterTable.GetValue(1)] << ParameterTable.GetValue(9)) + message.Data[ParameterTable.GetValue(0)];
        _inactiveDimLevel = (int)idl;
        InactiveDimLevelChange(_inactiveDimLevel);
    }

    protected override void RequestHoldOffDelay(NetworkLayout.NetworkNode node)
    {
        // A one-byte read at offset entry 3, the offset that SetPolarity writes.
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(3), (byte)ParameterTable.GetValue(0), HoldOffDelayReceive, node);
    }

    protected override void SetPolarity(int polarity, NetworkLayout.NetworkNode node)
    {
        // Exactly two inputs are accepted: zero and the value of entry 0; anything else throws
        // before the bank is unlocked.
        if (polarity != 0 && polarity != ParameterTable.GetValue(0))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19735), StringTable.GetString(19712)));
        }

        byte[] polarityByte = new byte[ParameterTable.GetValue(0)];
        byte polarityValue = (byte)polarity;
        polarityByte[ParameterTable.GetValue(1)] = polarityValue;

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(3), polarityByte, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandlePolarityMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Takes the single byte at index entry 1 as the polarity without checking it against the
        // two values SetPolarity allows.
        _polarity = message.Data[ParameterTable.GetValue(1)];
        PolarityChange(_polarity);
    }

    protected override void RequestFadeOnTime(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(14), (byte)ParameterTable.GetValue(0), FadeOnTimeReceive, node);
    }

    protected override void SetFadeOnTime(int fadeOnTime, NetworkLayout.NetworkNode node)
    {
        // Both fade times share the inclusive range from entry 1 to entry 15. The value is then
        // stored in one byte, so the cast keeps only its low eight bits.
        if (fadeOnTime < ParameterTable.GetValue(1) || fadeOnTime > ParameterTable.GetValue(15))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19718), string.Format(StringTable.GetString(19825), ParameterTable.GetValue(15))));
        }

        byte[] fadeOnTimeByte = new byte[ParameterTable.GetValue(0)];
        byte fadeOnTimeValue = (byte)fadeOnTime;
        fadeOnTimeByte[ParameterTable.GetValue(1)] = fadeOnTimeValue;

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(14), fadeOnTimeByte, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleFadeOnTimeMessage(CommLayerInterface.CommunicationMessage message)
    {
        _fadeOnTime = message.Data[ParameterTable.GetValue(1)];
        FadeOnTimeChange(_fadeOnTime);
    }

    protected override void RequestSwitchOffDelay(NetworkLayout.NetworkNode node)
    {
        // A two-byte read at offset entry 16, the offset SetHoldOffDelay writes.
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(16), (byte)ParameterTable.GetValue(2), SwitchOffDelayReceive, node);
    }

    protected override void SetHoldOffDelay(int holdOffDelay, NetworkLayout.NetworkNode node)
    {
        // The hold-off and switch-off delays share the upper limit entry 17 and the two-byte
        // encoding used for the dim levels.
        if (holdOffDelay < ParameterTable.GetValue(1) || holdOffDelay > ParameterTable.GetValue(17))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19833), string.Format(StringTable.GetString(19814), ParameterTable.GetValue(17))));
        }

        byte[] holdOffDelayBytes = new byte[ParameterTable.GetValue(2)];

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        holdOffDelayBytes[ParameterTable.GetValue(0)] = (byte)(holdOffDelay & ParameterTable.GetValue(12));
        holdOffDelayBytes[ParameterTable.GetValue(1)] = (byte)(holdOffDelay >> ParameterTable.GetValue(9) & ParameterTable.GetValue(12));
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(16), holdOffDelayBytes, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleHoldOffDelayMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Decodes the same way as the dim-level handlers; Data must hold at least as many bytes as
        // the larger of the two index entries.
        int hfd =  (message.Data[ParameterTable.GetValue(1)] << ParameterTable.GetValue(9)) + message.Data[ParameterTable.GetValue(0)];
        _holdOffDelay = (int)hfd;
        HoldOffDelayChange(_holdOffDelay);
    }

    protected override void RequestFadeOffTime(NetworkLayout.NetworkNode node)
    {
        // The callback passed here is the handler itself instead of a separate receive method, so
        // the reply bytes are decoded directly into _fadeOffTime.
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(18), (byte)ParameterTable.GetValue(0), HandleFadeOffTimeMessage, node);
    }

    protected override void SetFadeOffTime(int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        if (fadeOffTime < ParameterTable.GetValue(1) || fadeOffTime > ParameterTable.GetValue(15))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19822), string.Format(StringTable.GetString(19802), ParameterTable.GetValue(15))));
        }

        byte[] fadeOffTimeByte = new byte[ParameterTable.GetValue(0)];
        byte fadeOffTimeValue = (byte)fadeOffTime;
        fadeOffTimeByte[ParameterTable.GetValue(1)] = fadeOffTimeValue;

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(18), fadeOffTimeByte, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleFadeOffTimeMessage(CommLayerInterface.CommunicationMessage message)
    {
        _fadeOffTime = message.Data[ParameterTable.GetValue(1)];
        FadeOffTimeChange(_fadeOffTime);
    }

    protected override void RequestSwitchOffDelayValue(NetworkLayout.NetworkNode node)
    {
        // Reads two bytes at offset entry 19 and passes them straight to
        // HandleSwitchOffDelayMessage, matching where SetSwitchOffDelay writes.
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(19), (byte)ParameterTable.GetValue(2), HandleSwitchOffDelayMessage, node);
    }

    protected override void SetSwitchOffDelay(int switchOffDelay, NetworkLayout.NetworkNode node)
    {
        if (switchOffDelay < ParameterTable.GetValue(1) || switchOffDelay > ParameterTable.GetValue(17))
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(19778), string.Format(StringTable.GetString(19633), ParameterTable.GetValue(17))));
        }

        byte[] switchOffDelayBytes = new byte[ParameterTable.GetValue(2)];

        UnlockMemoryBank((ushort)ParameterTable.GetValue(11), node);
        switchOffDelayBytes[ParameterTable.GetValue(0)] = (byte)(switchOffDelay & ParameterTable.GetValue(12));
        // Same split as the other two-byte settings; a value within the limit is written across
        // both bytes at offset entry 19.
        switchOffDelayBytes[ParameterTable.GetValue(1)] = (byte)(switchOffDelay >> ParameterTable.GetValue(9) & ParameterTable.GetValue(12));
        WriteMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(19), switchOffDelayBytes, node);
        LockMemoryBank((ushort)ParameterTable.GetValue(11), node);
    }

    protected override void HandleSwitchOffDelayMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Rebuilds the switch-off delay with the shared shift-and-add decoding and stores it
        // before raising the change notification.
        int sfd =  (message.Data[ParameterTable.GetValue(1)] << ParameterTable.GetValue(9)) + message.Data[ParameterTable.GetValue(0)];
        _switchOffDelay = (int)sfd;
        SwitchOffDelayChange(_switchOffDelay);
    }

    protected override void RequestEnableOutputOff(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(11), (byte)ParameterTable.GetValue(20), (byte)ParameterTable.GetValue(0), HandleEnableOutputOffMessage, node);
    }

    protected override void SetEnableOutputOff(bool enableOutputOff, NetworkLayout.NetworkNode node)
    { 
        // Uses the same on/off byte values as SetEnabled, so the compare in
        // HandleEnableOutputOffMessage reads back what was written.
        byte enableOutputOffByte = (byte)(enableOutputOff ? ParameterTable.GetValue(0) : ParameterTable.GetValue(1));
        byte[] enableOutputOffBytes = new byte[ParameterTable.GetValue(0)];
        enableOutputOffBytes[ParameterTable.GetValue(1)] = enableOutputOffByte;

        ushort bank = (ushort)ParameterTable.GetValue(11);
        byte start = (byte)ParameterTable.GetValue(20);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, start, enableOutputOffBytes, node);
        LockMemoryBank(bank, node);
    }

    protected override void HandleEnableOutputOffMessage(CommLayerInterface.CommunicationMessage message)
    {
        // As with the enabled flag, any byte above the "off" value is treated as true.
        _enableOutputOff = message.Data[ParameterTable.GetValue(1)] > (uint)ParameterTable.GetValue(1);
        EnableOutputOffFeatureChange(_enableOutputOff);
    }

    #endregion
}
