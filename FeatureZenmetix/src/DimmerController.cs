/*
 * Reads and writes dimmer settings on a network node, with each setting held at its own position
 * inside one memory bank whose number comes from cd.pd(11) in every read and write. Each Read
 * method asks the base class to read a region of that bank and passes along a handler for the
 * reply. The matching On...Received override takes the setting out of message.Data, stores it in a
 * field and passes the value on. Each Write method checks the value against its limits, packs it
 * into a small zero-filled buffer, then unlocks the bank, writes the buffer and locks the bank
 * again. Wider settings are split into a low and a high byte with a mask and a shift, and rebuilt
 * with the same shift when they are received.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Maps each setting to a position and length within one memory bank, and routes replies to the
/// On...Received overrides, which decode them.
/// </summary>
internal class DimmerController : g
{
    public DimmerController(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Returns a one-element list, because every read and write in this class uses the same bank,
    /// cd.pd(11).
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {Convert.ToUInt16(cd.pd(11))};
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads a region of the bank: the second argument selects the setting's position and the
        // third its length. The reply is handed to the delegate passed in the fourth argument.
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(5)), Convert.ToByte(cd.pd(0)),
            ei, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // A boolean is stored as one of two byte values, cd.pd(0) for true and cd.pd(1) for false.
        // OnEnabledReceived decodes it by comparing against cd.pd(1).
        var value = Convert.ToByte((enabled ? cd.pd(0) : cd.pd(1)));
        // The buffer has length cd.pd(0). Only index cd.pd(1) is set, so any other entries are
        // written as zero.
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        // The write is wrapped in an unlock and lock of the same bank. If WriteMemoryBank throws,
        // LockMemoryBank is not reached because there is no try/finally.
        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(5)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // Any byte greater than cd.pd(1) counts as true, not just the exact value written for
        // true.
        _enabled = message.Data[Convert.ToInt32(cd.pd(1))] > Convert.ToUInt32(cd.pd(1));

        ei(_enabled);
    }

    protected override void ReadMode(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(6)), Convert.ToByte(cd.pd(0)),
            ej, node);
    }

    protected override void WriteMode(int mode, NetworkNode node)
    {
        // Only an upper bound, cd.pd(12), is checked here; the value is then narrowed with an
        // unchecked byte cast.
        if (mode > cd.pd(12))
        {
            // Validation throws before any unlock or write, so a rejected value leaves the node's
            // memory untouched.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12420), ca.pa(12447)));
        }
        var value = (byte)mode;
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(6)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnModeReceived(CommunicationMessage message)
    {
        _mode = message.Data[Convert.ToInt32(cd.pd(1))];

        ei(_mode);
    }

    protected override void ReadActiveDimLevel(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(7)), Convert.ToByte(cd.pd(2)),
            el, node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
        // Both bounds are inclusive. The lower bound comes from cd.vj(1), while the other numeric
        // setters use cd.pd(1).
        if (activeDimLevel > cd.pd(13) || activeDimLevel < cd.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12439),
                string.Format( ca.pa(12456), cd.pd(13))));
        }
        var value = new byte[Convert.ToByte(cd.pd(2))];
        // The low part is the value masked with cd.pd(12) and goes to index cd.pd(0).
        // Convert.ToByte would throw if the masked result did not fit in a byte.
        value[Convert.ToInt32(cd.pd(0))] = Convert.ToByte(activeDimLevel & Convert.ToUInt16(cd.pd(12)));
        // In C#, >> binds tighter than &, so the value is shifted by cd.pd(9) first and then
        // masked. The result is the high part, stored at index cd.pd(1).
        value[Convert.ToInt32(cd.pd(1))] = Convert.ToByte(activeDimLevel >> Convert.ToInt32(cd.pd(9)) & Convert.ToUInt16(cd.pd(12)));

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(7)),
            value, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnActiveDimLevelReceived(CommunicationMessage message)
    {
        // Rebuilds the value from the write layout: the high part at index cd.pd(1) is shifted
        // back by cd.pd(9), and the low part at index cd.pd(0) is added.
        _activeDimLevel = (message.Data[Convert.ToInt32(cd.pd(1))] << Convert.ToInt32(cd.pd(9)))
         + message.Data[Convert.ToInt32(cd.pd(0))];

        ej(_activeDimLevel);
    }

    protected override void ReadInactiveDimLevel(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(9)), Convert.ToByte(cd.pd(2)),
            em, node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
        if (inactiveDimLevel > cd.pd(13) || inactiveDimLevel < cd.vj(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12448),
                string.Format( ca.pa(12495), cd.pd(13))));
        }
        // Same two-part encoding and limits as WriteActiveDimLevel, but stored at position
        // cd.pd(9) in the bank.
        var value = new byte[Convert.ToByte(cd.pd(2))];
        value[Convert.ToInt32(cd.pd(0))] = Convert.ToByte(inactiveDimLevel & Convert.ToUInt16(cd.pd(12)));
        value[Convert.ToInt32(cd.pd(1))] = Convert.ToByte(inactiveDimLevel >> Convert.ToInt32(cd.pd(9)) & Convert.ToUInt16(cd.pd(12)));

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(9)),
            value, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnInactiveDimLevelReceived(CommunicationMessage message)
    {
        _inactiveDimLevel = (message.Data[Convert.ToInt32(cd.pd(1))] << Convert.ToInt32(cd.pd(9)))
         + message.Data[Convert.ToInt32(cd.pd(0))];

        ek(_inactiveDimLevel);
    }

    protected override void ReadPolarity(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(3)), Convert.ToByte(cd.pd(0)),
            en, node);
    }

    protected override void WritePolarity(int polarity, NetworkNode node)
    {
        // Exactly two values are accepted, 0 and cd.pd(0). Anything else throws before the bank is
        // touched.
        if (polarity != 0 && polarity != Convert.ToInt32(cd.pd(0)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12487),
                ca.pa(12510)));
        }
        // Convert.ToByte cannot overflow here, because the check above admits only the two allowed
        // values.
        var value = Convert.ToByte(polarity);
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(3)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnPolarityReceived(CommunicationMessage message)
    {
        _polarity = message.Data[Convert.ToInt32(cd.pd(1))];

        el(_polarity);
    }

    protected override void ReadFadeOnTime(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(14)), Convert.ToByte(cd.pd(0)),
            eo, node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
    {
        // Inclusive range from cd.pd(1) to cd.pd(15). WriteFadeOffTime uses the same limits.
        if (fadeOnTime > cd.pd(15) || fadeOnTime < cd.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12504),
                string.Format( ca.pa(12525), cd.pd(15))));
        }
        // The value is narrowed to a single byte after the range check and placed at index
        // cd.pd(1).
        var value = (byte)fadeOnTime;
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(14)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnFadeOnTimeReceived(CommunicationMessage message)
    {
        _fadeOnTime = message.Data[Convert.ToInt32(cd.pd(1))];

        em(_fadeOnTime);
    }

    protected override void ReadHoldOffDelay(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(16)), Convert.ToByte(cd.pd(2)),
            ep, node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
        // Limits are cd.pd(1) to cd.pd(17), shared with WriteSwitchOffDelay. The value uses the
        // same low/high split as the dim levels.
        if (holdOffDelay > cd.pd(17) || holdOffDelay < cd.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12517),
                string.Format( ca.pa(12536), cd.pd(17))));
        }
        var value = new byte[Convert.ToByte(cd.pd(2))];
        value[Convert.ToInt32(cd.pd(0))] = Convert.ToByte(holdOffDelay & Convert.ToUInt16(cd.pd(12)));
        value[Convert.ToInt32(cd.pd(1))] = Convert.ToByte(holdOffDelay >> Convert.ToInt32(cd.pd(9)) & Convert.ToUInt16(cd.pd(12)));

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(16)),
            value, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnHoldOffDelayReceived(CommunicationMessage message)
    {
        // Decoded the same way as the dim levels: (high << cd.pd(9)) + low.
        _holdOffDelay = (message.Data[Convert.ToInt32(cd.pd(1))] << Convert.ToInt32(cd.pd(9)))
         + message.Data[Convert.ToInt32(cd.pd(0))];

        en(_holdOffDelay);
    }

    protected override void ReadFadeOffTime(NetworkNode node)
    {
        // Unlike the earlier reads, this one passes its own receive override directly as the reply
        // handler.
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(18)), Convert.ToByte(cd.pd(0)),
            OnFadeOffTimeReceived, node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
    {
        // Shares the fade-on limits. The error message takes cd.pd(15) as its format argument.
        if (fadeOffTime > cd.pd(15) || fadeOffTime < cd.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12528),
                string.Format( ca.pa(12548), cd.pd(15))));
        }
        var value = (byte)fadeOffTime;
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(18)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnFadeOffTimeReceived(CommunicationMessage message)
    {
        _fadeOffTime = message.Data[Convert.ToInt32(cd.pd(1))];

        eo(_fadeOffTime);
    }

    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(19)), Convert.ToByte(cd.pd(2)),
            OnSwitchOffDelayReceived, node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
        // Same limits and two-part encoding as WriteHoldOffDelay, but written at position
        // cd.pd(19).
        if (switchOffDelay > cd.pd(17) || switchOffDelay < cd.pd(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ca.pa(12572),
                string.Format( ca.pa(12589), cd.pd(17))));
        }
        var value = new byte[Convert.ToByte(cd.pd(2))];
        value[Convert.ToInt32(cd.pd(0))] = Convert.ToByte(switchOffDelay & Convert.ToUInt16(cd.pd(12)));
        value[Convert.ToInt32(cd.pd(1))] = Convert.ToByte(switchOffDelay >> Convert.ToInt32(cd.pd(9)) & Convert.ToUInt16(cd.pd(12)));

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(19)),
            value, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnSwitchOffDelayReceived(CommunicationMessage message)
    {
        // The reply is decoded by reversing the split made in WriteSwitchOffDelay.
        _switchOffDelay = (message.Data[Convert.ToInt32(cd.pd(1))] << Convert.ToInt32(cd.pd(9)))
         + message.Data[Convert.ToInt32(cd.pd(0))];

        ep(_switchOffDelay);
    }

    protected override void ReadEnableOutputOff(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(20)), Convert.ToByte(cd.pd(0)),
            OnEnableOutputOffReceived, node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
        // Stored with the same two byte values as WriteEnabled: cd.pd(0) for true and cd.pd(1) for
        // false.
        var value = Convert.ToByte((enableOutputOff ? cd.pd(0) : cd.pd(1)));
        var data = new byte[Convert.ToByte(cd.pd(0))];
        data[Convert.ToInt32(cd.pd(1))] = value;

        UnlockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
        WriteMemoryBank( Convert.ToUInt16(cd.pd(11)), Convert.ToByte(cd.pd(20)),
            data, node);
        LockMemoryBank(Convert.ToUInt16(cd.pd(11)), node);
    }

    protected override void OnEnableOutputOffReceived(CommunicationMessage message)
    {
        // Uses the same greater-than-cd.pd(1) test as OnEnabledReceived to turn the byte back into
        // a boolean.
        _enableOutputOff = message.Data[Convert.ToInt32(cd.pd(1))] > Convert.ToUInt32(cd.pd(1));

        ej(_enableOutputOff);
    }
}
