/*
 * Reads and writes the settings of one lighting output, all held in memory bank pd(11) of a
 * network node. Each Read method requests a fixed offset and length in that bank and passes a
 * callback that routes the reply to the matching Handle...Response method. Each handler decodes
 * message.Data, caches the value in a field and passes it to the matching Add...Row method. The
 * two boolean setters encode their value as one byte without a range check; every other setter
 * validates its argument and throws ArgumentException before touching the device. Every setter
 * wraps its write in an unlock and lock of that bank.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;

/// <summary>
/// Every member is a protected override of a LightingFeatureScript hook, apart from the constructor
/// and UsedMemoryBanks; the memory-bank and row helpers it calls are inherited rather than defined
/// here.
/// </summary>
class LightingOutputController : LightingFeatureScript
{
    // The last value each response handler decoded.
    private bool _enabled;
    private int _mode;
    private int _activeDimLevel;
    private int _inactiveDimLevel;
    private int _polarity;
    private int _fadeOnTime;
    private int _holdOffDelay;
    private int _fadeOffTime;
    private int _switchOffDelay;
    private bool _enableOutputOff;

    #region Public Constructors

    /// <summary>
    /// Only forwards commManager to the base. The cached fields keep their default values until the
    /// first response handler runs.
    /// </summary>
    public LightingOutputController(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Returns the single bank that every read and write in this class addresses. If a setting is
    /// moved to another bank, that bank must be added here as well.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.pd(11) };
    }

    #endregion Public Methods

    #region Protected Methods

    protected override void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        // The read length pd(0) is the size of the one-byte array WriteEnabled stores at offset
        // pd(5). The response is routed to HandleEnabledResponse.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(5), (byte)ConstantLookup.pd(0), (r) => HandleEnabledResponse(r), node);
    }

    protected override void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Trace: true gives 1, which maps to pd(0); false gives 0, which maps to pd(1).
        byte inhibit_func = (byte)(enabled ? 1 : 0);
        // Enabled becomes ConstantLookup.pd(0) and disabled becomes ConstantLookup.pd(1).
        // HandleEnabledResponse decodes with "greater than pd(1)", so both sides must change together.
        byte inhibit_byte = (byte)(inhibit_func != 0 ? ConstantLookup.pd(0) : ConstantLookup.pd(1));

        // The array has length pd(0), and the byte sits at index pd(1). Every single-byte setter
        // in this class builds its buffer the same way, and the handlers read back from index
        // pd(1).
        byte[] address_array = new byte[ConstantLookup.pd(0)];
        address_array[ConstantLookup.pd(1)] = inhibit_byte;

        // The write is issued between an unlock and a lock of the same bank, the sequence every
        // setter here follows. This leaves the bank locked once the setter returns.
        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(5), address_array, node);
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleEnabledResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Any stored byte above ConstantLookup.pd(1) reads back as enabled. This must match the
        // two byte values WriteEnabled stores.
        _enabled = message.Data[ConstantLookup.pd(1)] > (uint)ConstantLookup.pd(1);

        AddEnabledRow(_enabled);
    }

    protected override void ReadMode(NetworkLayout.NetworkNode node)
    {
        // Reads pd(0) bytes at offset pd(6), the offset WriteMode writes. The reply goes to
        // HandleModeResponse.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(6), (byte)ConstantLookup.pd(0), (r) => HandleModeResponse(r), node);
    }

    protected override void WriteMode(int mode, NetworkLayout.NetworkNode node)
    {
        // Values above ConstantLookup.pd(12) and modes the feature does not list are rejected
        // here. The accepted value is then narrowed to a single byte.
        if (mode > ConstantLookup.pd(12) || !FeatureZenmetix.ZenmetixViewModelDefaults.Modes.ContainsKey(mode))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19780), StringLookup.pa(19833)));
        }

        // Example: a mode of 2 passes only if 2 is no greater than pd(12) and Modes contains key
        // 2. It is then stored as the single byte 2.
        byte dim_mode = (byte)mode;
        byte[] dim_array = new byte[ConstantLookup.pd(0)];
        dim_array[ConstantLookup.pd(1)] = dim_mode;

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(6), dim_array, node);
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleModeResponse(CommLayerInterface.CommunicationMessage message)
    {
        // The raw byte is cached without a Modes lookup, so a device value that Modes does not
        // list still reaches AddModeRow.
        _mode = message.Data[ConstantLookup.pd(1)];

        AddModeRow(_mode);
    }

    protected override void ReadActiveDimLevel(NetworkLayout.NetworkNode node)
    {
        // Reads pd(2) bytes from offset pd(7) so the two-byte dim level can be rebuilt in
        // HandleActiveDimLevelResponse.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(7), (byte)ConstantLookup.pd(2), (r) => HandleActiveDimLevelResponse(r), node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkLayout.NetworkNode node)
    {
        // The lower bound comes from ConstantLookup.vj(1) and the upper bound from pd(13). A
        // rejected value throws before the bank is unlocked, so nothing is sent.
        if (activeDimLevel > ConstantLookup.pd(13) || activeDimLevel < ConstantLookup.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19825), string.Format(StringLookup.pa(19808), ConstantLookup.pd(13))));
        }

        byte[] FADE_ARRAY = new byte[ConstantLookup.pd(2)];

        // The value is split into a high part and a low part. The high part is shifted right by
        // pd(9) and masked with pd(12) into index pd(1); the low part is masked into index pd(0).
        // HandleActiveDimLevelResponse rebuilds (high << pd(9)) + low.
        FADE_ARRAY[ConstantLookup.pd(1)] = (byte)((activeDimLevel >> ConstantLookup.pd(9)) & ConstantLookup.pd(12));
        FADE_ARRAY[ConstantLookup.pd(0)] = (byte)(activeDimLevel & ConstantLookup.pd(12));

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(7), FADE_ARRAY, node);//Command the dimming level threshold value
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleActiveDimLevelResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Rebuilds the value with the same index order and shift as WriteActiveDimLevel. Changing
        // the layout on one side only corrupts the value read back.
        _activeDimLevel = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];

        AddActiveDimLevelRow(_activeDimLevel);
    }

    protected override void ReadInactiveDimLevel(NetworkLayout.NetworkNode node)
    {
        // Reads the pd(2) bytes at offset pd(9), where WriteInactiveDimLevel stores its pair. The
        // byte layout matches the active dim level.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(9), (byte)ConstantLookup.pd(2), (r) => HandleInactiveDimLevelResponse(r), node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkLayout.NetworkNode node)
    {
        // Same bounds as the active level, vj(1) to pd(13), but with its own message strings.
        if (inactiveDimLevel > ConstantLookup.pd(13) || inactiveDimLevel < ConstantLookup.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19736), string.Format(StringLookup.pa(19721), ConstantLookup.pd(13))));
        }

        byte[] FADE_ARRAY = new byte[ConstantLookup.pd(2)];

        // Uses the same high/low split as WriteActiveDimLevel, so HandleInactiveDimLevelResponse
        // can use the same rebuild.
        FADE_ARRAY[ConstantLookup.pd(1)] = (byte)((inactiveDimLevel >> ConstantLookup.pd(9)) & ConstantLookup.pd(12));
        FADE_ARRAY[ConstantLookup.pd(0)] = (byte)(inactiveDimLevel & ConstantLookup.pd(12));

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(9), FADE_ARRAY, node);//Command the dimming level threshold value
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleInactiveDimLevelResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Index pd(1) supplies the high part, shifted left by pd(9), and index pd(0) supplies the
        // low part. Swapping the indices here or in the writer changes the value read back.
        _inactiveDimLevel = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];

        AddInactiveDimLevelRow(_inactiveDimLevel);
    }

    protected override void ReadPolarity(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(3), (byte)ConstantLookup.pd(0), (r) => HandlePolarityResponse(r), node);
    }

    protected override void WritePolarity(int polarity, NetworkLayout.NetworkNode node)
    {
        // Only 0 and pd(0) are accepted, and the value is written unchanged as one byte.
        if (polarity != 0 && polarity != ConstantLookup.pd(0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19713), StringLookup.pa(19774)));
        }

        byte enabled = (byte)polarity;

        byte[] ENABLED_ARRAY = new byte[ConstantLookup.pd(0)];
        ENABLED_ARRAY[ConstantLookup.pd(1)] = enabled;

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(3), ENABLED_ARRAY, node);//Command the external polarity
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandlePolarityResponse(CommLayerInterface.CommunicationMessage message)
    {
        // The stored byte is cached as is, with no check that it is 0 or pd(0).
        _polarity = message.Data[ConstantLookup.pd(1)];

        AddPolarityRow(_polarity);
    }

    protected override void ReadFadeOnTime(NetworkLayout.NetworkNode node)
    {
        // A single byte at offset pd(14) holds the fade-on value written by WriteFadeOnTime.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(14), (byte)ConstantLookup.pd(0), (r) => HandleFadeOnTimeResponse(r), node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkLayout.NetworkNode node)
    {
        // Accepted range is pd(1) to pd(15), inclusive. The value is cast straight to a byte with
        // no scaling, and the handler reads it back the same way.
        if (fadeOnTime > ConstantLookup.pd(15) || fadeOnTime < ConstantLookup.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19760), string.Format(StringLookup.pa(19759), ConstantLookup.pd(15))));
        }

        byte multiplication_factor = (byte)fadeOnTime;

        byte[] FADEON_ARRAY = new byte[ConstantLookup.pd(0)];
        FADEON_ARRAY[ConstantLookup.pd(1)] = multiplication_factor;

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(14), FADEON_ARRAY, node);//Command the Fade Up Time
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleFadeOnTimeResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Caches the raw byte that WriteFadeOnTime stored.
        _fadeOnTime = message.Data[ConstantLookup.pd(1)];

        AddFadeOnTimeRow(_fadeOnTime);
    }

    protected override void ReadHoldOffDelay(NetworkLayout.NetworkNode node)
    {
        // Reads two bytes at offset pd(16). HandleHoldOffDelayResponse rebuilds them with the same
        // shift the writer uses.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(16), (byte)ConstantLookup.pd(2), (r) => HandleHoldOffDelayResponse(r), node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkLayout.NetworkNode node)
    {
        // Accepted range is pd(1) to pd(17), inclusive. The value is then split into a high/low
        // byte pair, like the dim levels.
        if (holdOffDelay > ConstantLookup.pd(17) || holdOffDelay < ConstantLookup.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19751), string.Format(StringLookup.pa(19664), ConstantLookup.pd(17))));
        }

        byte[] FADE_ARRAY = new byte[ConstantLookup.pd(2)];

        FADE_ARRAY[ConstantLookup.pd(1)] = (byte)((holdOffDelay >> ConstantLookup.pd(9)) & ConstantLookup.pd(12));
        FADE_ARRAY[ConstantLookup.pd(0)] = (byte)(holdOffDelay & ConstantLookup.pd(12));

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(16), FADE_ARRAY, node);//Command the Hold Off Delay Time
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleHoldOffDelayResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Rebuilds (byte at pd(1) << pd(9)) + byte at pd(0), mirroring the split in
        // WriteHoldOffDelay.
        _holdOffDelay = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];

        AddHoldOffDelayRow(_holdOffDelay);
    }

    protected override void ReadFadeOffTime(NetworkLayout.NetworkNode node)
    {
        // Reads the single fade-off byte at offset pd(18), separate from the fade-on byte at
        // pd(14).
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(18), (byte)ConstantLookup.pd(0), (r) => HandleFadeOffTimeResponse(r), node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        // Shares the fade-on range of pd(1) to pd(15). The value is stored as one byte at its own
        // offset.
        if (fadeOffTime > ConstantLookup.pd(15) || fadeOffTime < ConstantLookup.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19656), string.Format(StringLookup.pa(19652), ConstantLookup.pd(15))));
        }

        byte multiplication_factor = (byte)fadeOffTime;

        byte[] FADEOFF_ARRAY = new byte[ConstantLookup.pd(0)];
        FADEOFF_ARRAY[ConstantLookup.pd(1)] = multiplication_factor;

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(18), FADEOFF_ARRAY, node);//Command the Fade Off Time
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleFadeOffTimeResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Caches the raw byte that WriteFadeOffTime stored.
        _fadeOffTime = message.Data[ConstantLookup.pd(1)];

        AddFadeOffTimeRow(_fadeOffTime);
    }

    protected override void ReadSwitchOffDelay(NetworkLayout.NetworkNode node)
    {
        // Reads two bytes at offset pd(19). The layout is the same as the hold-off delay.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(19), (byte)ConstantLookup.pd(2), (r) => HandleSwitchOffDelayResponse(r), node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkLayout.NetworkNode node)
    {
        // Shares the hold-off range of pd(1) to pd(17) and uses the same two-byte split, written
        // to offset pd(19).
        if (switchOffDelay > ConstantLookup.pd(17) || switchOffDelay < ConstantLookup.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.pa(19708), string.Format(StringLookup.pa(19695), ConstantLookup.pd(17))));
        }

        byte[] FADE_ARRAY = new byte[ConstantLookup.pd(2)];

        FADE_ARRAY[ConstantLookup.pd(1)] = (byte)((switchOffDelay >> ConstantLookup.pd(9)) & ConstantLookup.pd(12));
        FADE_ARRAY[ConstantLookup.pd(0)] = (byte)(switchOffDelay & ConstantLookup.pd(12));

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(19), FADE_ARRAY, node);//Command the Switch Off Delay Time
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleSwitchOffDelayResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Rebuilds the pair with the same index order and shift as WriteSwitchOffDelay.
        _switchOffDelay = (message.Data[ConstantLookup.pd(1)] << ConstantLookup.pd(9)) + message.Data[ConstantLookup.pd(0)];

        AddSwitchOffDelayRow(_switchOffDelay);
    }

    protected override void ReadEnableOutputOff(NetworkLayout.NetworkNode node)
    {
        // Reads the single byte at offset pd(20) that WriteEnableOutputOff writes.
        ReadMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(20), (byte)ConstantLookup.pd(0), (r) => HandleEnableOutputOffResponse(r), node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkLayout.NetworkNode node)
    {
        // Trace: true gives 1, which maps to pd(0); false gives 0, which maps to pd(1).
        byte inhibit_func = (byte)(enableOutputOff ? 1 : 0);
        // Uses the same true/false byte mapping as WriteEnabled. HandleEnableOutputOffResponse
        // decodes it with the same comparison.
        byte inhibit_byte = (byte)(inhibit_func != 0 ? ConstantLookup.pd(0) : ConstantLookup.pd(1));

        byte[] address_array = new byte[ConstantLookup.pd(0)];
        address_array[ConstantLookup.pd(1)] = inhibit_byte;

        UnlockMemoryBank((ushort)ConstantLookup.pd(11), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(11), (byte)ConstantLookup.pd(20), address_array, node);//Enable the output switch off
        LockMemoryBank((ushort)ConstantLookup.pd(11), node);
    }

    protected override void HandleEnableOutputOffResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Only a byte no greater than pd(1) reads as false. Any other value, including one this
        // class never writes, reads as true.
        _enableOutputOff = message.Data[ConstantLookup.pd(1)] > (uint)ConstantLookup.pd(1);

        AddEnableOutputOffRow(_enableOutputOff);
    }

    #endregion Protected Methods
}
