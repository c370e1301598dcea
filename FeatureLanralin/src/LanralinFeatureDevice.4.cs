/*
 * Reads and writes a feature's settings in two memory banks of a network node, using the base
 * class's read, unlock, write and lock calls, and turns replies into FeatureData rows. BankB holds
 * an enable flag and a 16-bit gain stored high byte first. BankA holds the PWM period and width
 * stored low byte first, with a status bit in the width's high byte. OnCommunicationMessage keeps
 * the flag in _enabledValue, so the flag must be handled before the gain for the gain's enabled
 * row to be right.
 */
using CommLayerInterface;
using FeatureLanralin;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

class LanralinFeatureDevice : MemoryBankDevice
{
    public LanralinFeatureDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { Definitions.BankA, Definitions.BankB };
    }

    protected override void ReadFeatureBanks(NetworkLayout.NetworkNode node)
    {
        // The flag is requested before the gain because the gain's enabled row depends on
        // _enabledValue, which only the flag message sets.
        ReadMemoryBank(Definitions.BankB, Definitions.ADD_FEATURE_DISABLE, Definitions.LEN_1BYTE, dz, node);
        ReadMemoryBank(Definitions.BankB, Definitions.ADD_LANRALIN_GAIN, Definitions.LEN_2BYTES, dz, node);
    }

    protected override void ReadFeatureValueBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(Definitions.BankB, Definitions.ADD_LANRALIN_GAIN, Definitions.LEN_2BYTES, _localActionLanralinValues, node);
    }

    protected override void ReadPwmBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(Definitions.BankA, Definitions.ADD_PWM_SETTINGS, Definitions.LEN_PWM_SETTINGS, _localActionPwmValues, node);
    }

    protected override void _enableFeature(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The cast is redundant; the flag is a single byte whose on value comes from Definitions.
        var statusByte = (byte)(enabled ? Definitions.FEATURE_ON : Definitions.FEATURE_OFF);

        // Writes go between UnlockMemoryBank and LockMemoryBank on the same bank, as in every
        // write method here.
        UnlockMemoryBank(Definitions.BankB, node);

        {
            WriteMemoryBank(Definitions.BankB, Definitions.ADD_FEATURE_DISABLE, new byte[] { statusByte }, node);
        }

        LockMemoryBank(Definitions.BankB, node);
    }

    protected override void WriteWidthValue(int value, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0 to 65535; for 300 the bytes are
        // 0x2C, 0x01 on a little-endian host, reversed to 0x01, 0x2C so the gain is written high
        // byte first.
        var valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(valueBytes);
        }

        var data = new byte[Definitions.LEN_2BYTES];
        data[0] = valueBytes[0];
        data[1] = valueBytes[1];

        UnlockMemoryBank(Definitions.BankB, node);
        WriteMemoryBank(Definitions.BankB, Definitions.ADD_LANRALIN_GAIN, data, node);
        LockMemoryBank(Definitions.BankB, node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
    {
        // Unlike the gain, the PWM period and width are kept low byte first, so they are reversed
        // only on big-endian hosts.
        var pwmPeriodBytes = BitConverter.GetBytes(Convert.ToUInt16(Definitions.PWM_MAX_PERIOD));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodBytes);
        }

        var pwmWidthValueBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidthValueBytes);
        }

        var pwmSettings = new byte[Definitions.LEN_PWM_SETTINGS];
        pwmSettings[0] = pwmPeriodBytes[0];
        pwmSettings[1] = pwmPeriodBytes[1];
        pwmSettings[Definitions.LEN_2BYTES] = pwmWidthValueBytes[0];
        // Sets or clears the status bits in the width's high byte; for a width of 300 the high
        // byte 0x01 gets PWM_STATUS_ON ORed in when enabled, and _localActionPwmValues reads the
        // top bit of this byte back as the status.
        pwmSettings[Definitions.PWM_WIDTH_HIGH_INDEX] = featureEnabled
            ? (byte)(pwmWidthValueBytes[1] | Definitions.PWM_STATUS_ON)
            : (byte)(pwmWidthValueBytes[1] & Definitions.PWM_STATUS_OFF);
        
        UnlockMemoryBank(Definitions.BankA, node);
        {
            WriteMemoryBank(Definitions.BankA, Definitions.ADD_PWM_SETTINGS, pwmSettings, node);
        }
        LockMemoryBank(Definitions.BankA, node);
    }

    protected override void OnCommunicationMessage(CommunicationMessage message)
    {
        // Update feature availability data.
        if (message.DC == Definitions.BankB)
        {
            if (message.Addr == Definitions.ADD_FEATURE_DISABLE)
            {
                _enabledValue = message.Data[0] == Definitions.FEATURE_ON;
                return;
            }
        }
        if (message.DC == Definitions.BankB)
        {
            if (message.Addr == Definitions.ADD_LANRALIN_GAIN)
            {
                // The gain arrives high byte first: Data 0x01, 0x2C gives 300.
                int actualValue = (message.Data[0] << 8) | message.Data[1];
                // The feature counts as enabled only when the flag is on and the gain differs from
                // INIITAL_VALUE_LANRALIN.
                var enabled = (_enabledValue) ? (actualValue != Definitions.INIITAL_VALUE_LANRALIN) : false;
                FeatureData[Utility.FeatureSet.Lanralin.Enabled].Rows.Add(enabled);
            }
        }
    }

    protected override void _localActionLanralinValues(CommunicationMessage message)
    {
        var data = message.Data;

        // Reversing the high-byte-first pair lets ToUInt16 on a little-endian host read the same
        // value as the shift in OnCommunicationMessage; only the first two bytes are used.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        int value = BitConverter.ToUInt16(data, 0);
        FeatureData[Utility.FeatureSet.Lanralin.Value].Rows.Add(value);
    }

    protected override void _localActionPwmValues(CommunicationMessage message)
    {
        var data = message.Data;
        
        var pwmPeriodBytes = new byte[Definitions.LEN_2BYTES];
        pwmPeriodBytes[0] = data[0];
        pwmPeriodBytes[1] = data[1];

        var pwmWidthBytes = new byte[Definitions.LEN_2BYTES];
        pwmWidthBytes[0] = data[Definitions.LEN_2BYTES];
        pwmWidthBytes[1] = data[Definitions.PWM_WIDTH_HIGH_INDEX];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodBytes);
            Array.Reverse(pwmWidthBytes);
        }

        var bitArray = new BitArray(pwmWidthBytes);

        // A BitArray built from two bytes has 16 bits; index 15 is the top bit of
        // pwmWidthBytes[1], read as the PWM status before that byte is masked with PWM_STATUS_OFF
        // to leave the width.
        var pwmEnabled = bitArray[bitArray.Length - 1];
        pwmWidthBytes[1] = (byte)(pwmWidthBytes[1] & Definitions.PWM_STATUS_OFF);

        FeatureData[Utility.FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriodBytes, 0));
        FeatureData[Utility.FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmWidthBytes, 0));
        FeatureData[Utility.FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }
}
