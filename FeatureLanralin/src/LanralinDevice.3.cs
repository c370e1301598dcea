using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

internal class LanralinDevice : MemoryBankDevice2
{
    private static readonly int UiiBank = ConstantSource.ol(6);
    private static readonly int ReservedBank = ConstantSource.ol(7);
    private static readonly int LanralinEnableAddr = ConstantSource.ol(8);
    private static readonly int LanralinPwmAddr = ConstantSource.ol(9);
    private static readonly int DisabledPulseWidth = ConstantSource.ol(2);
    private static readonly int LanralinPwmPeriodValue = ConstantSource.ol(4);
    private static readonly int EnableBitClearMask = ConstantSource.ol(11);
    private static readonly int EnableBitSetMask = ConstantSource.ol(12);

    /// <summary>
    /// Constructor with initialization object
    /// </summary>
    /// <param name="commManager"></param>
    public LanralinDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Memory banks used by this feature
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)UiiBank, (ushort)ReservedBank };
    }

    /// <summary>
    /// Reads the lanralin enable and value for current host
    /// </summary>
    /// <param name="node"></param>
    protected override void RequestReadings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ReservedBank, (byte)LanralinEnableAddr, 1, message => OnEnabledMessageReceived(message), node);
        // The width reply also goes through OnEnabledMessageReceived, which tells the two replies
        // apart by address.
        ReadMemoryBank((ushort)ReservedBank, (byte)LanralinPwmAddr, 2, message => OnEnabledMessageReceived(message), node);
    }

    /// <summary>
    /// Reads lanralin value for current host
    /// </summary>
    /// <param name="node"></param>
    protected override void RequestValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ReservedBank, (byte)LanralinPwmAddr, 2, message => OnValueMessageReceived(message), node);
    }

    /// <summary>
    /// Reads the pwm settings for current host
    /// </summary>
    /// <param name="node"></param>
    protected override void RequestPulseSettings(NetworkNode node)
    {
        // Four bytes from offset 4: period in bytes 0-1, pulse width with the enable bit in bytes
        // 2-3, matching WritePwmConfiguration.
        ReadMemoryBank((ushort)UiiBank, 4, 4, message => OnPulseMessageReceived(message), node);
    }

    /// <summary>
    /// Sends a set message to enable or disable the lanralin feature
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // 2 is the enable value stored on the device; OnEnabledMessageReceived treats only exactly
        // 2 as enabled.
        byte value = (byte)(enabled ? 2 : 0);

        // The bank is unlocked just for this single write and relocked right after, so it is not
        // left writable between calls.
        UnlockMemoryBank((ushort)ReservedBank, node);
        WriteMemoryBank((ushort)ReservedBank, (byte)LanralinEnableAddr, new byte[] { value }, node);
        LockMemoryBank((ushort)ReservedBank, node);
    }

    /// <summary>
    /// Reads the lanralin enable or the lanralin pwm value
    /// </summary>
    /// <param name="message"></param>
    protected override void OnEnabledMessageReceived(CommunicationMessage message)
    {
        // memory bank
        if (message.DC != ReservedBank)
        {
            return;
        }

        // lanralin enable
        if (message.Addr == LanralinEnableAddr)
        {
            _enabledValue = (message.Data[0] == 2) ? true : false;
            return;
        }

        // lanralin value
        if (message.Addr == LanralinPwmAddr)
        {
            // This read takes the bytes high byte first, as OnValueMessageReceived reads the same
            // address.
            int pulseWidthValue = (message.Data[0] << 8) | message.Data[1];
            // A row is added only when the width reply arrives, and it uses whatever _enabledValue
            // is set at that point, so the enable reply must be handled first.
            bool pwmEnabled = (_enabledValue && (pulseWidthValue != DisabledPulseWidth)) ? true : false;

            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(pwmEnabled);
        }
    }

    /// <summary>
    /// Reads the lanralin value
    /// </summary>
    /// <param name="message"></param>
    protected override void OnValueMessageReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            // The reserved bank value is big-endian, so it is reversed on little-endian hosts;
            // this reverses message.Data in place, so later readers of the message see swapped
            // bytes.
            Array.Reverse(data);
        }
        int value = BitConverter.ToUInt16(data, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
    }

    /// <summary>
    /// Reads the enable, pwm period and pwm width values
    /// </summary>
    /// <param name="message"></param>
    protected override void OnPulseMessageReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] periodBytes = new byte[2];
        periodBytes[0] = data[0];
        periodBytes[1] = data[1];

        byte[] pulseWidthBytes = new byte[2];
        pulseWidthBytes[0] = data[2];
        pulseWidthBytes[1] = data[3];

        // The UII bank stores period and width little-endian, so bytes are reversed only on
        // big-endian hosts, the opposite of the reserved bank handling.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(pulseWidthBytes);
        }

        BitArray bits = new BitArray(pulseWidthBytes);

        // After the reverse, pulseWidthBytes is little-endian, so the last BitArray index is the
        // top bit of the 16-bit word, which holds the PWM enable flag.
        bool pwmEnabled = bits[bits.Length - 1];

        // The enable bit read above is the top bit of the high byte, so it is masked out of
        // PwmPulseWidth.
        pulseWidthBytes[1] = (byte)(pulseWidthBytes[1] & EnableBitClearMask);

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodBytes, 0));

        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulseWidthBytes, 0));

        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    /// <summary>
    /// Sends a set message for the lanralin pulse width
    /// </summary>
    /// <param name="value"></param>
    /// <param name="node"></param>
    protected override void WritePulseWidth(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0..65535, and in that case
        // nothing is sent.
        byte[] pwmWidth = BitConverter.GetBytes(Convert.ToUInt16(value));

        // enforce big endian
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidth);
        }

        byte[] data = new byte[2];

        data[0] = pwmWidth[0];
        data[1] = pwmWidth[1];

        UnlockMemoryBank((ushort)ReservedBank, node);

        WriteMemoryBank((ushort)ReservedBank, (byte)LanralinPwmAddr, data, node);

        LockMemoryBank((ushort)ReservedBank, node);
    }

    /// <summary>
    /// Sends a set message to set the LANRALIN feature enable and PWM
    /// </summary>
    /// <param name="featureEnabled"></param>
    /// <param name="pwmWidthValue"></param>
    /// <param name="node"></param>
    protected override void WritePwmConfiguration(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // LanralinPwmPeriodValue is fixed, so every configuration write also resets the period on the
        // device.
        byte[] pwmPeriod = BitConverter.GetBytes(Convert.ToUInt16(LanralinPwmPeriodValue));

        // enforce little endian
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriod);
        }

        byte[] pwmWidth = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        // enforce little endian
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidth);
        }

        byte[] data = new byte[4];

        data[0] = pwmPeriod[0];
        data[1] = pwmPeriod[1];
        data[2] = pwmWidth[0];
        // The enable flag shares the high byte with the pulse width, so width values that already
        // use that bit are changed by this mask.
        data[3] = featureEnabled ? (byte)(pwmWidth[1] | EnableBitSetMask) : (byte)(pwmWidth[1] & EnableBitClearMask);

        UnlockMemoryBank((ushort)UiiBank, node);

        WriteMemoryBank((ushort)UiiBank, 4, data, node);

        LockMemoryBank((ushort)UiiBank, node);
    }
}
