/// <summary>
/// Exposes lighting settings that live in one memory bank of a network node, reached through the
/// base class's read, write, unlock and lock helpers. Each setting has three overrides. A Request
/// method asks for a read at a fixed offset and length in bank ProtocolConstants.GetInt(11) and
/// names a reply callback. An Apply method checks a numeric value against its bounds where it has
/// any, encodes it into a byte buffer and writes it between an unlock and a lock of that bank. A
/// Handle method decodes message.Data into a stored field and passes it to the matching Notify
/// call.
/// </summary>
internal class LightingChannel : MemoryBankDevice {
    public LightingChannel(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    /// <summary>
    /// Reports the single bank that every read, write, unlock and lock in this class targets, so
    /// this list must change together with the GetInt(11) arguments below.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)ProtocolConstants.GetInt(11)};
    }
    protected override void RequestEnabled(NetworkLayout.NetworkNode node) {
        // Reads GetInt(0) bytes at offset GetInt(5); that length matches the one-element buffer
        // ApplyEnabled writes at the same offset, and the reply goes to ProcessGetEnabled.
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(5), (byte)ProtocolConstants.GetInt(0), ProcessGetEnabled, node);
    }
    protected override void ApplyEnabled(bool enabled, NetworkLayout.NetworkNode node) {
        // True is written as GetInt(0) and false as GetInt(1); HandleEnabledMessage turns a read
        // byte back into a bool by comparing it with GetInt(1), so changing either constant here
        // changes what a read-back reports.
        byte setData = (byte)(enabled ? ProtocolConstants.GetInt(0) : ProtocolConstants.GetInt(1));
        // The unlock, write, lock order leaves the bank unlocked only around this one write, and
        // each Apply method repeats the same order.
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        // The buffer has GetInt(0) elements and the value goes at index GetInt(1), the same index
        // the one-byte Handle methods read from message.Data.
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(5), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleEnabledMessage(CommLayerInterface.CommunicationMessage message) {
        // The flag is true only when the byte at index GetInt(1) is strictly greater than
        // GetInt(1); the stored field and the value passed to NotifyEnabledChange are the same.
        _enabled = message.Data[ProtocolConstants.GetInt(1)] > (uint)ProtocolConstants.GetInt(1);
        NotifyEnabledChange(_enabled);
    }
    protected override void RequestMode(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(6), (byte)ProtocolConstants.GetInt(0), ProcessGetModeLevelTriggered, node);
    }
    protected override void ApplyMode(int mode, NetworkLayout.NetworkNode node) {
        // Only an upper bound is checked here, and the allowed-range text in the exception comes
        // from resource key 21769.
        if (mode > ProtocolConstants.GetInt(12)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"mode", (object)ResourceKeys.GetString(21769)));
        }
        // The cast keeps only the low eight bits of mode in an unchecked context.
        byte setData = (byte)mode;
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(6), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleModeMessage(CommLayerInterface.CommunicationMessage message) {
        _mode = message.Data[ProtocolConstants.GetInt(1)];
        NotifyModeLevelTriggeredChange(_mode);
    }
    protected override void RequestActiveDimLevel(NetworkLayout.NetworkNode node) {
        // Reads GetInt(2) bytes at offset GetInt(7), the same length as the two-byte buffer
        // ApplyActiveDimLevel writes there.
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(7), (byte)ProtocolConstants.GetInt(2), ProcessGetActiveDimLevelConstant, node);
    }
    protected override void ApplyActiveDimLevel(int activeDimLevel, NetworkLayout.NetworkNode node) {
        // Both bounds are inclusive; the lower one comes from GetDouble(1), so activeDimLevel is
        // widened to double for that comparison, and the exception text shows the upper bound in
        // hexadecimal.
        if (activeDimLevel > ProtocolConstants.GetInt(13) || activeDimLevel < ProtocolConstants.GetDouble(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"activeDimLevel", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(13))));
        }
        byte[] setData = new byte[ProtocolConstants.GetInt(2)];
        // Splits the value into two bytes: index GetInt(1) gets it shifted right by GetInt(9) and
        // masked with GetInt(12), and index GetInt(0) gets it masked with GetInt(12).
        // HandleActiveDimLevelMessage rebuilds it by shifting Data[GetInt(1)] left by GetInt(9)
        // and adding Data[GetInt(0)], so both methods must keep the same indices and shift.
        setData[ProtocolConstants.GetInt(1)] = (byte)(activeDimLevel >> ProtocolConstants.GetInt(9) & ProtocolConstants.GetInt(12));
        setData[ProtocolConstants.GetInt(0)] = (byte)(activeDimLevel & ProtocolConstants.GetInt(12));
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(7), setData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleActiveDimLevelMessage(CommLayerInterface.CommunicationMessage message) {
        // Both bytes are promoted to int before the shift, so the high part is not cut back to
        // eight bits; this is the inverse of the split in ApplyActiveDimLevel.
        _activeDimLevel = (message.Data[ProtocolConstants.GetInt(1)] << ProtocolConstants.GetInt(9)) + message.Data[ProtocolConstants.GetInt(0)];
        NotifyActiveDimLevelConstantChange(_activeDimLevel);
    }
    protected override void RequestInactiveDimLevel(NetworkLayout.NetworkNode node) {
        // Reads at offset GetInt(9), the same constant used as the shift amount for two-byte
        // values; the two uses are independent of each other.
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(9), (byte)ProtocolConstants.GetInt(2), ProcessGetInactiveDimLevel, node);
    }
    protected override void ApplyInactiveDimLevel(int inactiveDimLevel, NetworkLayout.NetworkNode node) {
        if (inactiveDimLevel > ProtocolConstants.GetInt(13) || inactiveDimLevel < ProtocolConstants.GetDouble(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"inactiveDimLevel", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(13))));
        }
        byte[] setData = new byte[ProtocolConstants.GetInt(2)];
        // Same two-byte layout and the same bounds as the active dim level.
        setData[ProtocolConstants.GetInt(1)] = (byte)(inactiveDimLevel >> ProtocolConstants.GetInt(9) & ProtocolConstants.GetInt(12));
        setData[ProtocolConstants.GetInt(0)] = (byte)(inactiveDimLevel & ProtocolConstants.GetInt(12));
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(9), setData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleInactiveDimLevelMessage(CommLayerInterface.CommunicationMessage message) {
        // Inverse of the split in ApplyInactiveDimLevel.
        _inactiveDimLevel = (message.Data[ProtocolConstants.GetInt(1)] << ProtocolConstants.GetInt(9)) + message.Data[ProtocolConstants.GetInt(0)];
        NotifyInactiveDimLevelChange(_inactiveDimLevel);
    }
    protected override void RequestPolarity(NetworkLayout.NetworkNode node) {
        // Polarity is one byte at offset GetInt(3).
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(3), (byte)ProtocolConstants.GetInt(0), ProcessGetPolarityNeg, node);
    }
    protected override void ApplyPolarity(int polarity, NetworkLayout.NetworkNode node) {
        // Accepts only 0 and GetInt(0); any other value throws before the bank is unlocked, so a
        // rejected call makes no bank calls.
        if (polarity != 0 && polarity != ProtocolConstants.GetInt(0)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"polarity", (object)ResourceKeys.GetString(21960)));
        }
        byte setData = (byte)polarity;
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(3), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandlePolarityMessage(CommLayerInterface.CommunicationMessage message) {
        // The raw byte is stored as read, with no mapping back to the accepted values.
        _polarity = message.Data[ProtocolConstants.GetInt(1)];
        NotifyPolarityNegChange(_polarity);
    }
    protected override void RequestFadeOnTime(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(14), (byte)ProtocolConstants.GetInt(0), ProcessGetFadeOnTime, node);
    }
    protected override void ApplyFadeOnTime(int fadeOnTime, NetworkLayout.NetworkNode node) {
        // Inclusive range from GetInt(1) to GetInt(15); ApplyFadeOffTime uses the same bounds.
        if (fadeOnTime > ProtocolConstants.GetInt(15) || fadeOnTime < ProtocolConstants.GetInt(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"fadeOnTime", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(15))));
        }
        byte setData = (byte)fadeOnTime;
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(14), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleFadeOnTimeMessage(CommLayerInterface.CommunicationMessage message) {
        _fadeOnTime = message.Data[ProtocolConstants.GetInt(1)];
        NotifyFadeOnTimeChange(_fadeOnTime);
    }
    protected override void RequestHoldOffDelay(NetworkLayout.NetworkNode node) {
        // Hold-off delay is a two-byte value of length GetInt(2) at offset GetInt(16), bounded by
        // GetInt(17) on write.
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(16), (byte)ProtocolConstants.GetInt(2), ProcessGetHoldOffDelay, node);
    }
    protected override void ApplyHoldOffDelay(int holdOffDelay, NetworkLayout.NetworkNode node) {
        if (holdOffDelay > ProtocolConstants.GetInt(17) || holdOffDelay < ProtocolConstants.GetInt(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"holdOffDelay", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(17))));
        }
        byte[] setData = new byte[ProtocolConstants.GetInt(2)];
        // Same split as the dim levels; the upper bound GetInt(17) is shared with the switch-off
        // delay.
        setData[ProtocolConstants.GetInt(1)] = (byte)(holdOffDelay >> ProtocolConstants.GetInt(9) & ProtocolConstants.GetInt(12));
        setData[ProtocolConstants.GetInt(0)] = (byte)(holdOffDelay & ProtocolConstants.GetInt(12));
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(16), setData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleHoldOffDelayMessage(CommLayerInterface.CommunicationMessage message) {
        // Rejoins the two bytes written by ApplyHoldOffDelay.
        _holdOffDelay = (message.Data[ProtocolConstants.GetInt(1)] << ProtocolConstants.GetInt(9)) + message.Data[ProtocolConstants.GetInt(0)];
        NotifyHoldOffDelayChange(_holdOffDelay);
    }
    protected override void RequestFadeOffTime(NetworkLayout.NetworkNode node) {
        // Unlike most Request methods above, the reply callback here is HandleFadeOffTimeMessage
        // itself, so the reply is decoded directly by the handler below.
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(18), (byte)ProtocolConstants.GetInt(0), HandleFadeOffTimeMessage, node);
    }
    protected override void ApplyFadeOffTime(int fadeOffTime, NetworkLayout.NetworkNode node) {
        if (fadeOffTime > ProtocolConstants.GetInt(15) || fadeOffTime < ProtocolConstants.GetInt(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"fadeOnTime", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(15))));
        }
        byte setData = (byte)fadeOffTime;
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(18), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleFadeOffTimeMessage(CommLayerInterface.CommunicationMessage message) {
        // Single byte at index GetInt(1), matching the one-element buffer written at offset
        // GetInt(18).
        _fadeOffTime = message.Data[ProtocolConstants.GetInt(1)];
        NotifyFadeOffTimeChange(_fadeOffTime);
    }
    protected override void RequestSwitchOffDelay(NetworkLayout.NetworkNode node) {
        // As with fade-off time, the reply goes straight to HandleSwitchOffDelayMessage; it reads
        // GetInt(2) bytes at offset GetInt(19).
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(19), (byte)ProtocolConstants.GetInt(2), HandleSwitchOffDelayMessage, node);
    }
    protected override void ApplySwitchOffDelay(int switchOffDelay, NetworkLayout.NetworkNode node) {
        if (switchOffDelay > ProtocolConstants.GetInt(17) || switchOffDelay < ProtocolConstants.GetInt(1)) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object)"switchOffDelay", (object)string.Format("0x{0:X}", (object)ProtocolConstants.GetInt(17))));
        }
        byte[] setData = new byte[ProtocolConstants.GetInt(2)];
        // Two-byte split with the same shift and mask as the other delays and dim levels.
        setData[ProtocolConstants.GetInt(1)] = (byte)(switchOffDelay >> ProtocolConstants.GetInt(9) & ProtocolConstants.GetInt(12));
        setData[ProtocolConstants.GetInt(0)] = (byte)(switchOffDelay & ProtocolConstants.GetInt(12));
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(19), setData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleSwitchOffDelayMessage(CommLayerInterface.CommunicationMessage message) {
        // Rebuilt from two bytes exactly as in the other two-byte handlers.
        _switchOffDelay = (message.Data[ProtocolConstants.GetInt(1)] << ProtocolConstants.GetInt(9)) + message.Data[ProtocolConstants.GetInt(0)];
        NotifySwitchOffDelayChange(_switchOffDelay);
    }
    protected override void RequestEnableOutputOff(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(20), (byte)ProtocolConstants.GetInt(0), HandleEnableOutputOffMessage, node);
    }
    protected override void ApplyEnableOutputOff(bool enableOutputOff, NetworkLayout.NetworkNode node) {
        // Encoded like the enabled flag: true as GetInt(0) and false as GetInt(1), written as one
        // byte at offset GetInt(20).
        byte setData = (byte)(enableOutputOff ? ProtocolConstants.GetInt(0) : ProtocolConstants.GetInt(1));
        UnlockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
        byte[] writeData = new byte[ProtocolConstants.GetInt(0)];
        writeData[ProtocolConstants.GetInt(1)] = setData;
        WriteMemoryBank((ushort)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(20), writeData, node);
        LockMemoryBank((ushort)ProtocolConstants.GetInt(11), node);
    }
    protected override void HandleEnableOutputOffMessage(CommLayerInterface.CommunicationMessage message) {
        // Decoded with the same strictly-greater-than-GetInt(1) test as the enabled flag.
        _enableOutputOff = message.Data[ProtocolConstants.GetInt(1)] > (uint)ProtocolConstants.GetInt(1);
        NotifyEnableOutputOffChange(_enableOutputOff);
    }
}
