/*
 * Reads and writes one feature's settings in two device memory banks and turns the replies into
 * rows of the shared FeatureData tables. Each read goes out through ReadMemoryBank with a
 * callback, and that callback decodes the reply bytes and adds one row to the table for its field.
 * Every write is wrapped as unlock, write, lock on the same bank. The value in bank ol(7) is
 * big-endian, while the PWM block in bank ol(6) is little-endian and carries its enable flag in
 * the high byte of the pulse width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using CommLayer;

using CommLayerInterface;

using DeviceLayerInterface;

using NetworkLayout;

using Utility;

internal class LanralinBankHandler : BankFeatureHandler
{
    public LanralinBankHandler(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Lists both banks this handler touches: ol(6) holds the PWM block, and ol(7) holds the enable
    /// flag and the value.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.ol(6), (ushort)ConstantSource.ol(7) };
    }

    #region Read requests

    protected override void RequestBankReads(NetworkNode node)
    {
        // The one-byte flag read is requested before the value read because HandleEnableMessage
        // only stores the flag; it adds its row when the value reply comes, combining it with the
        // flag it last stored.
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), 1, HandleEnableMessage, node);
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnableMessage, node);
    }

    protected override void RequestValueRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleValueMessage, node);
    }

    protected override void RequestPwmRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(5), HandlePwmMessage, node);
    }

    #endregion

    #region Callback functions for Set Feature Methods

    protected override void SetLanralinEnabledForProduct(bool enabled, NetworkNode node)
    {
        byte x;
        if (enabled)
        {
            x = (byte)ConstantSource.ol(3);
        }
        else
        {
            x = 0;
        }
        // The write is bracketed by unlock and lock of the same bank, so the bank is relocked
        // after the single byte is written.
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), new byte[] { x }, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    #endregion

    #region Callback functions for Get Feature Methods

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] val = message.Data;

        // The reply is big-endian, so it is reversed in place on little-endian hosts, which
        // changes message.Data itself. For a two-byte reply 0x01 0x2C, reversing gives 0x2C 0x01
        // and ToUInt16 yields 300.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(val);
        }

        int x = BitConverter.ToUInt16(val, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(x);
    }

    protected override void HandleEnableMessage(CommunicationMessage message)
    {
        // The flag byte counts as on only when it equals the value SetLanralinEnabledForProduct writes
        // for enabled.
        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(8))
        {
            _enabledValue = message.Data[0] == ConstantSource.ol(3);
            return;
        }

        // Replies from any other bank or address add no row.
        if (message.DC != ConstantSource.ol(7))
        {
            return;
        }

        if (message.Addr != ConstantSource.ol(9))
        {
            return;
        }

        // Builds the big-endian value directly, so 0x01 0x2C gives 300. The feature counts as
        // enabled only if the stored flag is on and this value differs from ol(2).
        int value = (message.Data[0] << 8) | message.Data[1];
        bool enable = _enabledValue && value != ConstantSource.ol(2);

        FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(enable);
    }

    #endregion

    #region Callback functions for Set PWN controls

    protected override void WriteBigEndianValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. The bytes
        // are placed high byte first, and any bytes past the first two stay zero.
        byte[] convertedBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(convertedBytes);
        }

        byte[] data = new byte[ConstantSource.ol(3)];
        data[0] = convertedBytes[0];
        data[1] = convertedBytes[1];

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        this.WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Unlike the value bank, the PWM block is little-endian, so bytes are reversed only on
        // big-endian hosts. For example, 500 is stored as 0xF4 0x01.
        byte[] period = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
        }
        byte[] pulseWidth = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pulseWidth);
        }

        byte[] data = new byte[ConstantSource.ol(5)];
        data[0] = period[0];
        data[1] = period[1];
        data[ConstantSource.ol(3)] = pulseWidth[0];
        // The enable flag shares the pulse width's high byte: OR with ol(12) sets it and AND with
        // ol(11) clears it. HandlePwmMessage reads it back from the top bit of this byte.
        data[ConstantSource.ol(10)] = (featureEnabled)
            ? (byte)(pulseWidth[1] | ConstantSource.ol(12))
            : (byte)(pulseWidth[1] & ConstantSource.ol(11));

        UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
        WriteMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(6), node);
    }

    #endregion

    #region Callback functions for Get PWN controls

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] message_data = message.Data;

        byte[] outputPeriod = new byte[ConstantSource.ol(3)];
        outputPeriod[0] = message_data[0];
        outputPeriod[1] = message_data[1];

        byte[] outputPulseWidth = new byte[ConstantSource.ol(3)];
        outputPulseWidth[0] = message_data[ConstantSource.ol(3)];
        outputPulseWidth[1] = message_data[ConstantSource.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(outputPeriod);
            Array.Reverse(outputPulseWidth);
        }

        // BitArray orders bits from the least significant bit of byte 0, so its last index is the
        // most significant bit of the high pulse-width byte.
        BitArray bitArray = new BitArray(outputPulseWidth);

        bool aPwmEnabled = bitArray[bitArray.Length - 1];

        // Masking with ol(11) strips the flag from the high byte before the width is converted as
        // a signed 16-bit value.
        outputPulseWidth[1] = (byte)(outputPulseWidth[1] & ConstantSource.ol(11));

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(outputPeriod, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(outputPulseWidth, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(aPwmEnabled);
    }

    #endregion
}
