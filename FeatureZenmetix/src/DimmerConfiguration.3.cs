/*
 * Maps each dimmer setting of a network node onto its own offset and length inside one memory
 * bank, the bank that UsedMemoryBanks reports. Each Request method asks the base class to read
 * that slice and passes the matching Parse method as the callback. The Parse method decodes the
 * reply bytes, stores the value in the inherited field and raises the matching read-completed
 * event, so callers get results through events rather than return values. Each Write method checks
 * the argument's range, encodes it in the byte layout its Parse method decodes, and writes it
 * between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Each setting uses its own offset, which is the second argument of ReadMemoryBank and
/// WriteMemoryBank. When an offset changes, the Request and Write methods of that setting must
/// change together, or reads and writes will hit different bytes.
/// </summary>
internal class DimmerConfiguration : MemoryBankConfigBase
{
    public DimmerConfiguration(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the one bank that every read, unlock, write and lock in this class targets. If this
    /// bank number changes, every ValueTable.pd(11) bank argument below must change with it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (UInt16)ValueTable.pd(11)
        };
    }

    #region overridden functions

    protected override void RequestEnabled(NetworkNode node)
    {
        // The length argument ValueTable.pd(0) equals the size of the array WriteEnabled builds,
        // so the read covers exactly the bytes the write sets.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(5),
                                    (Byte)ValueTable.pd(0), ParseEnabled, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // True maps to ValueTable.pd(0) and false to ValueTable.pd(1). ParseEnabled treats only a
        // stored byte greater than the false constant as enabled.
        Byte value = (Byte)(enabled ? ValueTable.pd(0) : ValueTable.pd(1));
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        // The same three calls run in this order on the same bank in every Write method, so the
        // write happens between the unlock and the lock, and the bank is locked again before the
        // method returns.
        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(5), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseEnabled(CommunicationMessage message)
    {
        // Only the byte at the index WriteEnabled fills is tested, and any other bytes in the
        // reply are ignored.
        _enabled = message.Data[ValueTable.pd(1)] > ValueTable.pd(1);
        fireReadEnabledCompleted(_enabled);
    }

    protected override void RequestMode(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(6),
                                    (Byte)ValueTable.pd(0), ParseMode, node);
    }

    protected override void WriteMode(int mode, NetworkNode node)
    {
        // The exception is thrown before the bank is unlocked, so a rejected mode never touches
        // the node.
        if (mode > ValueTable.pd(12))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20258), StringTable.pa(20271)));
        }

        Byte value = (Byte)mode;
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(6), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseMode(CommunicationMessage message)
    {
        // The raw byte becomes the mode with no further mapping, mirroring the direct byte cast in
        // WriteMode.
        _mode = (Int32)message.Data[ValueTable.pd(1)];
        fireReadModeCompleted(_mode);
    }

    protected override void RequestActiveDimLevel(NetworkNode node)
    {
        // Two-byte settings read with length ValueTable.pd(2), which matches the array size in
        // WriteActiveDimLevel.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(7),
                                    (Byte)ValueTable.pd(2), ParseActiveDimLevel, node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        // Values equal to either limit pass. The upper limit is also formatted into the message
        // text, so the error shows the allowed maximum.
        if (activeDimLevel > ValueTable.pd(13) || activeDimLevel < ValueTable.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20279), string.Format(StringTable.pa(20230), ValueTable.pd(13))));
        }

        Byte[] value = new Byte[ValueTable.pd(2)];
        // Splits the level into two bytes. The element at index ValueTable.pd(0) gets the value
        // masked by ValueTable.pd(12), and the element at ValueTable.pd(1) gets the value shifted
        // right by ValueTable.pd(9) and masked the same way. The parse methods rebuild it by
        // reversing that shift on the second byte and adding the first.
        value[ValueTable.pd(0)] = (Byte)(activeDimLevel & ValueTable.pd(12));
        value[ValueTable.pd(1)] = (Byte)((activeDimLevel >> ValueTable.pd(9)) & ValueTable.pd(12));


        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(7), value, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseActiveDimLevel(CommunicationMessage message)
    {
        // Reverses the split in WriteActiveDimLevel. Each byte is widened to int before the shift,
        // so shifting the high byte cannot lose bits.
        _activeDimLevel = (Int32)((message.Data[ValueTable.pd(1)] << ValueTable.pd(9)) + message.Data[ValueTable.pd(0)]);
        fireReadActiveDimLevelCompleted(_activeDimLevel);
    }

    protected override void RequestInactiveDimLevel(NetworkNode node)
    {
        // Uses the same bank and two-byte layout as the active level, but at its own offset,
        // ValueTable.pd(9).
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(9),
                                    (Byte)ValueTable.pd(2), ParseInactiveDimLevel, node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        // Uses the same limits as the active dim level; only the message strings differ.
        if (inactiveDimLevel > ValueTable.pd(13) || inactiveDimLevel < ValueTable.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20238), string.Format(StringTable.pa(20255), ValueTable.pd(13))));
        }

        Byte[] value = new Byte[ValueTable.pd(2)];
        // Encoded in the same two-byte layout as the active level, so ParseInactiveDimLevel can
        // use the same arithmetic.
        value[ValueTable.pd(0)] = (Byte)(inactiveDimLevel & ValueTable.pd(12));
        value[ValueTable.pd(1)] = (Byte)((inactiveDimLevel >> ValueTable.pd(9)) & ValueTable.pd(12));


        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(9), value, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseInactiveDimLevel(CommunicationMessage message)
    {
        // Decoded the same way as ParseActiveDimLevel.
        _inactiveDimLevel = (Int32)((message.Data[ValueTable.pd(1)] << ValueTable.pd(9)) + message.Data[ValueTable.pd(0)]);
        fireReadInactiveDimLevelCompleted(_inactiveDimLevel);
    }
    protected override void RequestPolarity(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(3),
                                    (Byte)ValueTable.pd(0), ParsePolarity, node);
    }

    protected override void WritePolarity(int polarity, NetworkNode node)
    {
        // Accepts only zero and the ValueTable.pd(0) constant; any other value, negatives
        // included, throws before the bank is touched.
        if (polarity != 0 && polarity != ValueTable.pd(0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20455), StringTable.pa(20456)));
        }
        Byte value = (Byte)polarity;
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(3), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParsePolarity(CommunicationMessage message)
    {
        // Passes the stored byte on unchanged, so a byte outside the two values WritePolarity
        // accepts still reaches the event as it is.
        _polarity = (Int32)message.Data[ValueTable.pd(1)];
        fireReadPolarityCompleted(_polarity);
    }
    protected override void RequestFadeOnTime(NetworkNode node)
    {
        // A single byte at its own offset, ValueTable.pd(14), read with the one-byte length that
        // WriteFadeOnTime's array matches.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(14),
                                    (Byte)ValueTable.pd(0), ParseFadeOnTime, node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        // The bounds ValueTable.pd(1) and ValueTable.pd(15) are shared with WriteFadeOffTime, so
        // both fade times accept the same range.
        if (fadeOnTime > ValueTable.pd(15) || fadeOnTime < ValueTable.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20470), string.Format(StringTable.pa(20473), ValueTable.pd(15))));
        }

        // The range check above keeps the value within the limits before this narrowing cast.
        Byte value = (Byte)fadeOnTime;
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(14), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseFadeOnTime(CommunicationMessage message)
    {
        _fadeOnTime = (Int32)message.Data[ValueTable.pd(1)];
        fireReadFadeOnTimeCompleted(_fadeOnTime);
    }
    protected override void RequestHoldOffDelay(NetworkNode node)
    {
        // A two-byte read at offset ValueTable.pd(16), matching the two-element array that
        // WriteHoldOffDelay builds.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(16),
                                    (Byte)ValueTable.pd(2), ParseHoldOffDelay, node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        // Shares its bounds ValueTable.pd(1) and ValueTable.pd(17) with WriteSwitchOffDelay, and
        // both settings use the two-byte layout.
        if (holdOffDelay > ValueTable.pd(17) || holdOffDelay < ValueTable.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20417), string.Format(StringTable.pa(20438), ValueTable.pd(17))));
        }

        Byte[] value = new Byte[ValueTable.pd(2)];
        // Uses the same low-then-high split as the dim levels, so ParseHoldOffDelay decodes it
        // with the same shift.
        value[ValueTable.pd(0)] = (Byte)(holdOffDelay & ValueTable.pd(12));
        value[ValueTable.pd(1)] = (Byte)((holdOffDelay >> ValueTable.pd(9)) & ValueTable.pd(12));


        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(16), value, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseHoldOffDelay(CommunicationMessage message)
    {
        // Rebuilds the delay from the two bytes in the order WriteHoldOffDelay wrote them.
        _holdOffDelay = (Int32)((message.Data[ValueTable.pd(1)] << ValueTable.pd(9)) + message.Data[ValueTable.pd(0)]);
        fireReadHoldOffDelayCompleted(_holdOffDelay);
    }
    protected override void RequestFadeOffTime(NetworkNode node)
    {
        // A single-byte setting at offset ValueTable.pd(18); it is decoded like the fade-on time.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(18),
                                    (Byte)ValueTable.pd(0), ParseFadeOffTime, node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
    {
        // Uses the same limits as WriteFadeOnTime; only the message strings differ.
        if (fadeOffTime > ValueTable.pd(15) || fadeOffTime < ValueTable.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20446), string.Format(StringTable.pa(20386), ValueTable.pd(15))));
        }

        Byte value = (Byte)fadeOffTime;
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(18), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseFadeOffTime(CommunicationMessage message)
    {
        _fadeOffTime = (Int32)message.Data[ValueTable.pd(1)];
        fireReadFadeOffTimeCompleted(_fadeOffTime);
    }
    protected override void RequestSwitchOffDelay(NetworkNode node)
    {
        // A two-byte read at offset ValueTable.pd(19), matching the array size in
        // WriteSwitchOffDelay.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(19),
                                    (Byte)ValueTable.pd(2), ParseSwitchOffDelay, node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        if (switchOffDelay > ValueTable.pd(17) || switchOffDelay < ValueTable.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                        StringTable.pa(20394), string.Format(StringTable.pa(20409), ValueTable.pd(17))));
        }

        Byte[] value = new Byte[ValueTable.pd(2)];
        // Encoded like the hold-off delay, so the same range and byte order apply.
        value[ValueTable.pd(0)] = (Byte)(switchOffDelay & ValueTable.pd(12));
        value[ValueTable.pd(1)] = (Byte)((switchOffDelay >> ValueTable.pd(9)) & ValueTable.pd(12));


        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(19), value, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseSwitchOffDelay(CommunicationMessage message)
    {
        // Rebuilds the delay with the same shift-and-add used for the other two-byte settings.
        _switchOffDelay = (Int32)((message.Data[ValueTable.pd(1)] << ValueTable.pd(9)) + message.Data[ValueTable.pd(0)]);
        fireReadSwitchOffDelayCompleted(_switchOffDelay);
    }
    protected override void RequestEnableOutputOff(NetworkNode node)
    {
        // A single-byte boolean at offset ValueTable.pd(20), handled like the enabled flag.
        ReadMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(20),
                                    (Byte)ValueTable.pd(0), ParseEnableOutputOff, node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        // Encoded like WriteEnabled: true becomes ValueTable.pd(0) and false becomes
        // ValueTable.pd(1).
        Byte value = (Byte)(enableOutputOff ? ValueTable.pd(0) : ValueTable.pd(1));
        Byte[] data = new Byte[ValueTable.pd(0)];
        data[ValueTable.pd(1)] = value;

        UnlockMemoryBank((UInt16)ValueTable.pd(11), node);
        WriteMemoryBank((UInt16)ValueTable.pd(11), (Byte)ValueTable.pd(20), data, node);
        LockMemoryBank((UInt16)ValueTable.pd(11), node);
    }

    protected override void ParseEnableOutputOff(CommunicationMessage message)
    {
        // Uses the same greater-than test as ParseEnabled, so only bytes above the false constant
        // read as true.
        _enableOutputOff = message.Data[ValueTable.pd(1)] > ValueTable.pd(1);
        fireReadEnableOutputOffCompleted(_enableOutputOff);
    }

    #endregion
}
