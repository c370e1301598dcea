/*
 * Turns a node's memory banks into feature rows and turns feature settings back into bank writes.
 * Read methods ask the inherited ReadMemoryBank for a bank region and name a callback that parses
 * the reply into a FeatureData table. Write methods pack bytes into a payload and write it between
 * an unlock and a lock of the same bank. OnEnabledMessage keeps a flag in _enabledValue from one
 * reply and uses it when a reply for the other address arrives, so the result depends on the flag
 * reply coming first. Words are high byte first in the bank that ConstantSource.ol(7) picks and
 * low byte first in the PWM bank.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;
using Utility;

internal class LanralinFeature : FeatureDeviceBase
{
    #region Constructors

    public LanralinFeature(ICommunicationManager commManager) : base(commManager) { }

    #endregion

    #region Override Methods

    /// <summary>
    /// Lists the same two bank numbers that the read and write methods below pass as their bank
    /// argument.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantSource.ol(6),
            (ushort)ConstantSource.ol(7)
        };
    }

    /// <summary>
    /// Both replies go to OnEnabledMessage: the first sets _enabledValue and the second, at another
    /// address, adds the Enabled row, so these reads must stay in this order.
    /// </summary>
    protected override void ReadStatusBanks(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(8),
            (byte)ConstantSource.ol(0),
            OnEnabledMessage,
            node);

        ReadMemoryBank(
            (ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(9),
            (byte)ConstantSource.ol(3),
            OnEnabledMessage,
            node);
    }

    /// <summary>
    /// Reads the same bank, address and length as the second read in ReadStatusBanks, but the reply
    /// goes to OnValueMessage as a number instead.
    /// </summary>
    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(9),
            (byte)ConstantSource.ol(3),
            OnValueMessage,
            node);
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantSource.ol(6),
            (byte)ConstantSource.ol(5),
            (byte)ConstantSource.ol(5),
            OnPwmMessage,
            node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte bytes = 0;

        // Maps true to the byte that OnEnabledMessage tests for, so a written flag reads back as
        // enabled.
        switch (enabled)
        {
            case true:
                bytes = (byte)ConstantSource.ol(3);
                break;
            default:
                bytes = (byte)ConstantSource.ol(1);
                break;
        }

        // Only the flag byte is set; the other bytes of a new array stay zero.
        var payload = new byte[ConstantSource.ol(0)];
        payload[ConstantSource.ol(1)] = bytes;

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);

        WriteMemoryBank(
            (ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(8),
            payload,
            node);

        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void WriteWordValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535, before the bank
        // is unlocked. On little-endian hosts the reverse makes the bytes high first, so 0x1234
        // becomes 12 34.
        var bytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }

        var payload = new byte[ConstantSource.ol(3)];
        payload[ConstantSource.ol(1)] = bytes[ConstantSource.ol(1)];
        payload[ConstantSource.ol(0)] = bytes[ConstantSource.ol(0)];

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);

        WriteMemoryBank(
            (ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(9),
            payload,
            node);

        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Unlike WriteWordValue, the period and width are reversed only on big-endian hosts, so
        // both go into the PWM bank low byte first.
        var periodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
        }

        var widthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthBytes);
        }

        var payload = new byte[ConstantSource.ol(5)];
        payload[ConstantSource.ol(1)] = periodBytes[ConstantSource.ol(1)];
        payload[ConstantSource.ol(0)] = periodBytes[ConstantSource.ol(0)];
        payload[ConstantSource.ol(3)] = widthBytes[ConstantSource.ol(1)];
        // The enabled flag shares this byte with the width: OR with ol(12) sets the flag bits and
        // AND with ol(11) clears them, and OnPwmMessage undoes this with the same ol(11) mask.
        payload[ConstantSource.ol(10)] = featureEnabled
                                          ? ((byte)(widthBytes[ConstantSource.ol(0)] | ConstantSource.ol(12)))
                                          : ((byte)(widthBytes[ConstantSource.ol(0)] & ConstantSource.ol(11)));

        UnlockMemoryBank((ushort)ConstantSource.ol(6), node);

        WriteMemoryBank(
            (ushort)ConstantSource.ol(6),
            (byte)ConstantSource.ol(5),
            payload,
            node);

        LockMemoryBank((ushort)ConstantSource.ol(6), node);
    }

    protected override void OnEnabledMessage(CommunicationMessage message)
    {
        if ((message.DC == ConstantSource.ol(7)) &&
            (message.Addr == ConstantSource.ol(8)))
        {
            // True only when the byte equals the value that WriteEnabled writes for true.
            _enabledValue = (message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3));
            return;
        }

        // Replies from other banks or addresses add no row.
        if ((message.DC != ConstantSource.ol(7)) ||
            (message.Addr != ConstantSource.ol(9)))
        {
            return;
        }

        // The word is read here high byte first, like OnValueMessage.
        int pwmValue = (message.Data[ConstantSource.ol(1)] << 8) | message.Data[ConstantSource.ol(0)];
        // If the earlier flag was false, the state comes only from a constant; if it was true, it
        // depends on pwmValue being equal to ol(2).
        var state = _enabledValue
                        ? ((pwmValue == ConstantSource.ol(2) ? 1 : 0) == ConstantSource.ol(1))
                        : (ConstantSource.ol(1) != 0);

        var row = new object[ConstantSource.ol(0)];
        row[ConstantSource.ol(1)] = state;

        FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(row);
    }

    protected override void OnValueMessage(CommunicationMessage message)
    {
        // bytes is the same array as message.Data, so the reverse below also changes the message's
        // own data.
        var bytes = message.Data;

        if (BitConverter.IsLittleEndian == true)
        {
            Array.Reverse(bytes);
        }

        // For a two-byte reply on a little-endian host, the reverse turns the high-first bytes 12
        // 34 into 34 12, which reads as 0x1234.
        int value = BitConverter.ToUInt16(bytes, ConstantSource.ol(1));

        var row = new object[ConstantSource.ol(0)];
        row[ConstantSource.ol(1)] = value;

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(row);
    }

    protected override void OnPwmMessage(CommunicationMessage message)
    {
        var bytes = message.Data;

        // Splits the reply at the same positions WritePwmConfig filled, first into period bytes
        // and then into width bytes.
        var periodBytes = new byte[ConstantSource.ol(3)];
        periodBytes[ConstantSource.ol(1)] = bytes[ConstantSource.ol(1)];
        periodBytes[ConstantSource.ol(0)] = bytes[ConstantSource.ol(0)];

        var widthBytes = new byte[ConstantSource.ol(3)];
        widthBytes[ConstantSource.ol(1)] = bytes[ConstantSource.ol(3)];
        widthBytes[ConstantSource.ol(0)] = bytes[ConstantSource.ol(10)];

        if (BitConverter.IsLittleEndian == false)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(widthBytes);
        }

        // BitArray numbers bits from the least significant bit of byte 0 upward, so positions
        // counted from Length are the top bits of the last byte, where the flag was OR-ed in.
        var mask = new BitArray(widthBytes);

        var enabledStatus = mask[mask.Length - ConstantSource.ol(0)];

        // Clears the flag bits before conversion, so the flag does not change the width value.
        widthBytes[ConstantSource.ol(0)] = (byte)(widthBytes[ConstantSource.ol(0)] & ConstantSource.ol(11));

        var periodRow = new object[ConstantSource.ol(0)];
        periodRow[ConstantSource.ol(1)] = BitConverter.ToInt16(periodBytes, ConstantSource.ol(1));
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(periodRow);

        var widthRow = new object[ConstantSource.ol(0)];
        widthRow[ConstantSource.ol(1)] = BitConverter.ToInt16(widthBytes, ConstantSource.ol(1));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(widthRow);

        // Each reply adds one row to each of the three tables, with the enabled row last.
        var enabledRow = new object[ConstantSource.ol(0)];
        enabledRow[ConstantSource.ol(1)] = enabledStatus;
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabledRow);
    }

    #endregion
}
