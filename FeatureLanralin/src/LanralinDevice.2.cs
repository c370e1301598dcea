/*
 * Reads and writes this feature's settings in two device memory banks and turns the replies into
 * rows of the FeatureData tables. Each read hands ReadMemoryBank a handler that parses the reply.
 * Each write is wrapped in unlock, write and lock of its bank. The bank at Constants.ol(7) holds
 * an enable flag and a value, stored high byte first. The bank at Constants.ol(6) holds the PWM
 * period and pulse width, stored low byte first. HandleEnabledMessage keeps the flag in
 * _enabledValue between two replies.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal partial class LanralinDevice : DeviceFeatureBase
{
    public LanralinDevice(ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Lists both banks this class reads and writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
            {
                (ushort)Constants.ol(6),
                (ushort)Constants.ol(7)
            };
    }

    /// <summary>
    /// The flag read is issued first because HandleEnabledMessage only stores the flag, and adds a
    /// row when the value reply comes, using the stored flag.
    /// </summary>
    protected override void ReadStatusBanks(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)Constants.ol(7),
            (byte)Constants.ol(8),
            (byte)1,
            HandleEnabledMessage, node);

        ReadMemoryBank(
                        (ushort)Constants.ol(7),
                        (byte)Constants.ol(9),
                        (byte)Constants.ol(3), HandleEnabledMessage, node);
    }

    protected override void ReadValueBanks(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)Constants.ol(7),
            (byte)Constants.ol(9),
            (byte)Constants.ol(3),
            HandleValueMessage, node);
    }

    protected override void ReadPwmBanks(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)Constants.ol(6),
            (byte)Constants.ol(5),
            (byte)Constants.ol(5), HandlePwmMessage, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The flag byte is Constants.ol(3) when enabled and 0 otherwise, matching the test in
        // HandleEnabledMessage.
        var curValue = (byte)(enabled ? Constants.ol(3) : 0);

        UnlockMemoryBank((ushort)Constants.ol(7), node);
        WriteMemoryBank((ushort)Constants.ol(7), (byte)Constants.ol(8), new byte[] { curValue }, node);
        LockMemoryBank((ushort)Constants.ol(7), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {

        // Convert.ToUInt16 throws OverflowException for negative values or values above 65535.
        var convertedData = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Puts the high byte first: 0x1234 becomes 34 12 on a little-endian host and is reversed
        // to 12 34.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(convertedData);

        byte[] arrayLockingMessage = new byte[Constants.ol(3)];
        arrayLockingMessage[0] = convertedData[0];
        arrayLockingMessage[1] = convertedData[1];

        // Each write is bracketed by unlock and lock of the same bank.
        UnlockMemoryBank((ushort)Constants.ol(7), node);
        WriteMemoryBank((ushort)Constants.ol(7), (byte)Constants.ol(9), arrayLockingMessage, node);
        LockMemoryBank((ushort)Constants.ol(7), node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The period is always Constants.ol(4), and it is laid out low byte first.
        var convertedData = BitConverter.GetBytes(Convert.ToUInt16(Constants.ol(4)));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(convertedData);

        var convertedData1 = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(convertedData1);

        byte[] arrayLockingMessage = new byte[Constants.ol(5)];

        arrayLockingMessage[0] = convertedData[0];
        arrayLockingMessage[1] = convertedData[1];
        arrayLockingMessage[Constants.ol(3)] = convertedData1[0];
        // The enable flag shares the pulse width's high byte: it is set with Constants.ol(12) or
        // cleared with Constants.ol(11).
        arrayLockingMessage[Constants.ol(10)] = featureEnabled ? (byte)(convertedData1[1] | Constants.ol(12)) : (byte)(convertedData1[1] & Constants.ol(11));

        UnlockMemoryBank((ushort)Constants.ol(6), node);
        WriteMemoryBank((ushort)Constants.ol(6), (byte)Constants.ol(5), arrayLockingMessage, node);
        LockMemoryBank((ushort)Constants.ol(6), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // Ignores replies from any other bank.
        if (message.DC != Constants.ol(7))
            return;

        if (message.Addr == Constants.ol(8))
        {
            _enabledValue = message.Data[0] == Constants.ol(3);
            return;
        }

        if (message.Addr != Constants.ol(9)) return;
        var value = (message.Data[0] << 8) | message.Data[1];
        // Active only when the stored flag is set and the value is not Constants.ol(2).
        var isActive = _enabledValue && value != Constants.ol(2);
        FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(isActive);
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        var data = message.Data;

        // Reads the first two bytes as big-endian, matching the order written by WriteValue.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value = BitConverter.ToUInt16(data, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] period;
        byte[] pulsewidth;
        var data = message.Data;

        period = new byte[Constants.ol(3)];
        period[0] = data[0];
        period[1] = data[1];

        pulsewidth = new byte[Constants.ol(3)];
        pulsewidth[0] = data[Constants.ol(3)];
        pulsewidth[1] = data[Constants.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
            Array.Reverse(pulsewidth);
        }

        // The last bit of the BitArray is the top bit of the pulse width's second byte, where
        // WritePwmSettings stores the enable flag.
        var bits = new BitArray(pulsewidth);
        var featureEnabled = bits[bits.Length - 1];
        // Clears the flag bits so they don't count toward the pulse width.
        pulsewidth[1] = (byte)(pulsewidth[1] & Constants.ol(11));

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(period, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulsewidth, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(featureEnabled);
    }
}
