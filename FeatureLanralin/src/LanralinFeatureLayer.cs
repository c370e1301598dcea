/*
 * Reads and writes a device's LANRALIN feature through two memory banks and turns the replies into
 * rows of the FeatureData tables. The Request methods queue bank reads, and each names the handler
 * for its reply. The Write methods build a byte array, then unlock the bank, write it and lock it
 * again. The field _enabledValue is set from the reply at address nm(8) and is then used to decode
 * the reply at nm(9), so those two replies are linked by their order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;

/// <summary>
/// Feature layer for the LANRALIN feature set
/// </summary>
internal partial class LanralinFeatureLayer : FeatureLayerBase
{
    /// <inheritdoc />
    public LanralinFeatureLayer(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc />
    public override List<ushort> UsedMemoryBanks()
    {
        // Bank nm(6) holds the PWM settings, and bank nm(7) holds the enable flag and the value.
        return new List<ushort> {(ushort) Constants.nm(6), (ushort) Constants.nm(7)};
    }

    /// <inheritdoc />
    protected override void RequestDeviceStatus(NetworkLayout.NetworkNode node)
    {
        // This read is queued before the one at nm(9) so that _enabledValue is already set when
        // OnFeatureMessageReceived decodes the second reply.
        ReadMemoryBank(
            (ushort) Constants.nm(7),
            (byte) Constants.nm(8),
            (byte) Constants.nm(0),
            dz,
            node
        );
        ReadMemoryBank(
            (ushort) Constants.nm(7),
            (byte) Constants.nm(9),
            (byte) Constants.nm(3),
            dz,
            node
        );
    }

    /// <inheritdoc />
    protected override void RequestLanralinValue(NetworkLayout.NetworkNode node)
    {
        // Reads the same address as the second status read, but hands the reply to
        // HandleLanralinValueResponse instead.
        ReadMemoryBank(
            (ushort) Constants.nm(7),
            (byte) Constants.nm(9),
            (byte) Constants.nm(3),
            HandleLanralinValueResponse,
            node
        );
    }

    /// <inheritdoc />
    protected override void RequestPwmSettings(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(
            (ushort) Constants.nm(6),
            (byte) Constants.nm(5),
            (byte) Constants.nm(5),
            HandlePwmSettingsResponse,
            node
        );
    }

    /// <inheritdoc />
    protected override void WriteFeatureEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Must match OnFeatureMessageReceived, which reads a stored byte equal to nm(3) as
        // enabled.
        byte enabledValue = (byte) (enabled ? Constants.nm(3) : Constants.nm(1));

        // The write sits between unlock and lock on the same bank, so the bank stays unlocked only
        // for this one write.
        UnlockMemoryBank((ushort) Constants.nm(7), node);
        byte[] data = new byte[Constants.nm(0)];
        data[Constants.nm(1)] = enabledValue;
        WriteMemoryBank((ushort) Constants.nm(7), (byte) Constants.nm(8), data, node);
        LockMemoryBank((ushort) Constants.nm(7), node);
    }

    /// <inheritdoc />
    protected override void WritePwmWidth(int value, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException when value is outside 0 to 65535. The reversal
        // on little-endian hosts gives big-endian byte order on any host.
        byte[] widthBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthBytes);
        }

        byte[] data = new byte[Constants.nm(3)];
        data[Constants.nm(1)] = widthBytes[Constants.nm(1)];
        data[Constants.nm(0)] = widthBytes[Constants.nm(0)];

        UnlockMemoryBank((ushort) Constants.nm(7), node);
        WriteMemoryBank((ushort) Constants.nm(7), (byte) Constants.nm(9), data, node);
        LockMemoryBank((ushort) Constants.nm(7), node);
    }

    /// <inheritdoc />
    protected override void WritePwmConfiguration(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
    {
        // Here the reversal happens only on big-endian hosts, so period and width are stored in
        // little-endian order, unlike in WritePwmWidth.
        byte[] periodBytes = BitConverter.GetBytes(Convert.ToUInt16(Constants.nm(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
        }

        byte[] widthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthBytes);
        }

        byte[] data = new byte[Constants.nm(5)];
        data[Constants.nm(1)] = periodBytes[Constants.nm(1)];
        data[Constants.nm(0)] = periodBytes[Constants.nm(0)];
        data[Constants.nm(3)] = widthBytes[Constants.nm(1)];
        // The enable flag is packed into the width's byte at nm(0): it is set with OR nm(12) or
        // cleared with AND nm(11). HandlePwmSettingsResponse splits it back out.
        data[Constants.nm(10)] = featureEnabled
            ? (byte) (widthBytes[Constants.nm(0)] | Constants.nm(12))
            : (byte) (widthBytes[Constants.nm(0)] & Constants.nm(11));

        UnlockMemoryBank((ushort) Constants.nm(6), node);
        WriteMemoryBank((ushort) Constants.nm(6), (byte) Constants.nm(5), data, node);
        LockMemoryBank((ushort) Constants.nm(6), node);
    }

    /// <inheritdoc />
    protected override void OnFeatureMessageReceived(CommunicationMessage message)
    {
        // Replies are matched by bank (DC) and address. Any other reply is ignored.
        if (message.DC == Constants.nm(7) && message.Addr == Constants.nm(8))
        {
            _enabledValue = message.Data[Constants.nm(1)] == Constants.nm(3);
            return;
        }

        if (message.DC == Constants.nm(7) && message.Addr == Constants.nm(9))
        {
            // The byte at nm(1) is the high byte. For example, 0x01 and 0x2C give 0x012C, which is
            // 300.
            int value = (message.Data[Constants.nm(1)] << 8) | message.Data[Constants.nm(0)];
            bool enabled = _enabledValue
                ? (value == Constants.nm(2) ? 1 : 0) == Constants.nm(1)
                : Constants.nm(1) != 0;

            object[] row = new object[Constants.nm(0)];
            row[Constants.nm(1)] = enabled;
            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(row);
        }
    }

    /// <inheritdoc />
    protected override void HandleLanralinValueResponse(CommunicationMessage message)
    {
        // Reversing on little-endian hosts makes the big-endian reply readable by
        // BitConverter.ToUInt16.
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        int value = BitConverter.ToUInt16(data, Constants.nm(1));

        object[] row = new object[Constants.nm(0)];
        row[Constants.nm(1)] = value;
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(row);
    }

    /// <inheritdoc />
    protected override void HandlePwmSettingsResponse(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] periodBytes = new byte[Constants.nm(3)];
        periodBytes[Constants.nm(1)] = data[Constants.nm(1)];
        periodBytes[Constants.nm(0)] = data[Constants.nm(0)];

        byte[] widthBytes = new byte[Constants.nm(3)];
        widthBytes[Constants.nm(1)] = data[Constants.nm(3)];
        widthBytes[Constants.nm(0)] = data[Constants.nm(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(widthBytes);
        }

        // BitArray numbers bits from the least significant bit of each byte in array order. The
        // index Length minus nm(0) therefore falls in the last byte, where the flag bit is read.
        BitArray widthBits = new BitArray(widthBytes);
        bool pwmEnabled = widthBits[widthBits.Length - Constants.nm(0)];
        // The flag bit is masked off after it is read, so it does not inflate the pulse width that
        // is stored below.
        widthBytes[Constants.nm(0)] = (byte) (widthBytes[Constants.nm(0)] & Constants.nm(11));

        object[] periodRow = new object[Constants.nm(0)];
        periodRow[Constants.nm(1)] = BitConverter.ToInt16(periodBytes, Constants.nm(1));
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(periodRow);

        object[] widthRow = new object[Constants.nm(0)];
        widthRow[Constants.nm(1)] = BitConverter.ToInt16(widthBytes, Constants.nm(1));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(widthRow);

        object[] enabledRow = new object[Constants.nm(0)];
        enabledRow[Constants.nm(1)] = pwmEnabled;
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabledRow);
    }
}
