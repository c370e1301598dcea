/*
 * Reads and writes one node's feature settings through the base class's memory-bank helpers, and
 * turns each reply into a new row of a FeatureData table. Read methods hand a handler to
 * ReadMemoryBank. That handler decodes the reply and adds a row to the table for the setting.
 * Write methods pack bytes and always wrap WriteMemoryBank between UnlockMemoryBank and
 * LockMemoryBank on the same bank. HandleEnabledMessage keeps _enabledValue between two replies,
 * so the reply at the flag offset must be handled before the reply at the value offset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;


/// <summary>
/// This class contains the configuration to enable and disable the LANRALIN feature
/// </summary>
internal class LanralinNodeConfigurator : FeatureDeviceBase
{
    public LanralinNodeConfigurator(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Lists the two banks the methods below touch: one holds the enable flag and width value, the
    /// other holds the PWM block.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)(ConstantLookup.ol(6)), (ushort)(ConstantLookup.ol(7)) };
    }
    protected override void ReadConfigBanks(NetworkNode node)
    {
        // This read comes first so that _enabledValue is already set when the second reply, from
        // the same bank at another offset, reaches the same handler.
        ReadMemoryBank((UInt16)(ConstantLookup.ol(7)), (byte)(ConstantLookup.ol(8)), (byte)(ConstantLookup.ol(0)), HandleEnabledMessage, node);
        ReadMemoryBank((UInt16)(ConstantLookup.ol(7)), (byte)(ConstantLookup.ol(9)), (byte)(ConstantLookup.ol(3)), HandleEnabledMessage, node);
    }
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        ReadMemoryBank((UInt16)(ConstantLookup.ol(7)), (byte)(ConstantLookup.ol(9)), (byte)(ConstantLookup.ol(3)), HandleValueMessage, node);
    }
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        // Reads the whole PWM block in one request, and HandlePwmMessage splits it into period,
        // width and enabled.
        ReadMemoryBank((UInt16)(ConstantLookup.ol(6)), (byte)(ConstantLookup.ol(5)), (byte)(ConstantLookup.ol(5)), HandlePwmMessage, node);
    }
    protected override void __n5af0acca57065538ce20fc86(Boolean enabled, NetworkNode node)
    {
        int on = enabled ? 1 : 0;
        // One of two lookup constants is chosen as the stored flag byte. HandleEnabledMessage
        // reads a flag as set only when it equals the first of them.
        byte value = (byte)(on != 0 ? ConstantLookup.ol(3) : ConstantLookup.ol(1));
        ushort bank = ((UInt16)(ConstantLookup.ol(7)));
        byte offset = ((byte)(ConstantLookup.ol(8)));
        // Only one slot is assigned, so any other bytes in the buffer are sent as zero.
        byte[] data = new byte[ConstantLookup.ol(0)];
        data[ConstantLookup.ol(1)] = value;
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, offset, data, node);
        LockMemoryBank(bank, node);
    }
    protected override void WriteWidthValue(Int32 value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. Reversing
        // on little-endian hosts puts the most significant byte first.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(valueBytes);
        }
        byte[] data = new byte[ConstantLookup.ol(3)];
        data[ConstantLookup.ol(1)] = valueBytes[ConstantLookup.ol(1)];
        data[ConstantLookup.ol(0)] = valueBytes[ConstantLookup.ol(0)];
        UnlockMemoryBank((ushort)(ConstantLookup.ol(7)), node);
        WriteMemoryBank((ushort)(ConstantLookup.ol(7)), (byte)(ConstantLookup.ol(9)), data, node);
        LockMemoryBank((ushort)(ConstantLookup.ol(7)), node);
    }
    protected override void WritePwmConfig(Boolean featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Unlike WriteWidthValue, period and width are put in little-endian order here, reversed
        // only on big-endian hosts.
        byte[] periodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantLookup.ol(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
        }
        byte[] widthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthBytes);
        }
        byte[] data = new byte[ConstantLookup.ol(5)];
        data[ConstantLookup.ol(1)] = periodBytes[ConstantLookup.ol(1)];
        data[ConstantLookup.ol(0)] = periodBytes[ConstantLookup.ol(0)];
        data[ConstantLookup.ol(3)] = widthBytes[ConstantLookup.ol(1)];
        // The enable flag shares a byte with the width. One mask is ORed in to set it, and another
        // is ANDed to clear it.
        data[ConstantLookup.ol(10)] = featureEnabled
            ? (byte)(widthBytes[ConstantLookup.ol(0)] | ConstantLookup.ol(12))
            : (byte)(widthBytes[ConstantLookup.ol(0)] & ConstantLookup.ol(11));
        UnlockMemoryBank((ushort)(ConstantLookup.ol(6)), node);
        WriteMemoryBank((ushort)(ConstantLookup.ol(6)), (byte)(ConstantLookup.ol(5)), data, node);
        LockMemoryBank((ushort)(ConstantLookup.ol(6)), node);
    }
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // DC and Addr are matched against the bank and offsets used in ReadConfigBanks, so one
        // handler can serve both replies.
        if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(8))
        {
            _enabledValue = message.Data[ConstantLookup.ol(1)] == ConstantLookup.ol(3);
            return;
        }
        if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(9))
        {
            // The byte at the first index is shifted left 8, so the value is read most significant
            // byte first.
            int value = (message.Data[ConstantLookup.ol(1)] << 8) | message.Data[ConstantLookup.ol(0)];
            // When the flag read earlier was not set, enabled takes a fixed result and the value
            // in this reply is ignored.
            bool enabled = _enabledValue
                ? (value == ConstantLookup.ol(2) ? 1 : 0) == ConstantLookup.ol(1)
                : ConstantLookup.ol(1) != 0;
            object[] row = new object[ConstantLookup.ol(0)];
            row[ConstantLookup.ol(1)] = enabled;
            (FeatureData[FeatureSet.Lanralin.Enabled].Rows).Add(row);
        }
    }
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            // Array.Reverse works in place, so this also reorders the array held by message.Data.
            Array.Reverse(data);
        }
        int value = BitConverter.ToUInt16(data, ConstantLookup.ol(1));
        object[] row = new object[ConstantLookup.ol(0)];
        row[ConstantLookup.ol(1)] = value;
        (FeatureData[FeatureSet.Lanralin.Value].Rows).Add(row);
    }
    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Period and width are copied out of their message positions into buffers of their own. On
        // big-endian hosts they are reversed so that BitConverter reads them as little-endian.
        byte[] period = new byte[ConstantLookup.ol(3)];
        period[ConstantLookup.ol(1)] = data[ConstantLookup.ol(1)];
        period[ConstantLookup.ol(0)] = data[ConstantLookup.ol(0)];
        byte[] width = new byte[ConstantLookup.ol(3)];
        width[ConstantLookup.ol(1)] = data[ConstantLookup.ol(3)];
        width[ConstantLookup.ol(0)] = data[ConstantLookup.ol(10)];
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
            Array.Reverse(width);
        }
        // BitArray numbers bits from the least significant bit of the first byte upward, so
        // counting back from Length picks one of the high bits.
        var bits = new System.Collections.BitArray(width);
        bool pwmEnabled = bits[bits.Length - ConstantLookup.ol(0)];
        // The flag bit is masked out so it does not inflate the decoded pulse width.
        width[ConstantLookup.ol(0)] = (byte)(width[ConstantLookup.ol(0)] & ConstantLookup.ol(11));

        object[] periodRow = new object[ConstantLookup.ol(0)];
        // ToInt16 is signed, so a raw value above 32767 is stored as negative.
        periodRow[ConstantLookup.ol(1)] = BitConverter.ToInt16(period, ConstantLookup.ol(1));
        (FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows).Add(periodRow);

        object[] widthRow = new object[ConstantLookup.ol(0)];
        widthRow[ConstantLookup.ol(1)] = BitConverter.ToInt16(width, ConstantLookup.ol(1));
        (FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows).Add(widthRow);

        object[] enabledRow = new object[ConstantLookup.ol(0)];
        enabledRow[ConstantLookup.ol(1)] = pwmEnabled;
        (FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows).Add(enabledRow);
    }
}
