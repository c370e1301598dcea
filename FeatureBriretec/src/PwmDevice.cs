/*
 * Reads and writes a node's PWM, LANRALIN and enable/value settings through the base class's
 * memory-bank calls, pairing each read with a handler that decodes the reply and appends a row to
 * the matching FeatureData table. Each write is placed between an unlock and a lock of the same
 * bank. Multi-byte values are written low byte first on any host. HandleLanralinEnabledMessage
 * keeps a flag between calls, so the reply from one address must be handled before the reply from
 * the other for its row to reflect that flag.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Device handler that reads and writes PWM, LANRALIN and enable/value settings in two memory banks,
/// adding decoded results as rows to the per-feature tables.
/// </summary>
internal class PwmDevice : DeviceBase
{
    /// <summary>
    /// Holds no state of its own; the communication manager goes straight to the base class.
    /// </summary>
    public PwmDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// These are the same two bank arguments that WritePwmSettings and WriteEnabledAndValue unlock
    /// and write.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantValues.nc(7), (ushort)ConstantValues.nc(8) };
    }

    protected override void ReadStatusBanks(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.nc(9), (byte)ConstantValues.nc(10), (byte)ConstantValues.nc(0), dr, node);
        ReadMemoryBank((ushort)ConstantValues.nc(9), (byte)ConstantValues.nc(11), (byte)ConstantValues.nc(4), dr, node);
    }

    protected override void HandleLanralinEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantValues.nc(9))
        {
            if (message.Addr == ConstantValues.nc(10))
            {
                // The flag stays on this instance after the message is handled, so a later reply
                // from the other address reads whichever value was set last.
                _LANRALIN_ENABLED_VALUE = message.Data[ConstantValues.nc(1)] == ConstantValues.nc(4);
            }
            else if (message.Addr == ConstantValues.nc(11))
            {
                ushort value = BitConverter.ToUInt16(message.Data, ConstantValues.nc(1));
                // The row is true only when an earlier message set the flag and the 16-bit value
                // differs from the constant; no byte swap is done here, so ToUInt16 uses host
                // order.
                bool testValue = _LANRALIN_ENABLED_VALUE && value != ConstantValues.nc(12);
                FeatureData[FeatureSet.Briretec.LanralinEnabled].Rows.Add(testValue);
            }
        }
    }

    protected override void ReadLanralinValueBank(NetworkLayout.NetworkNode node)
    {
        // Uses the same bank, address and length as the second read in ReadStatusBanks, but passes
        // a different handler.
        ReadMemoryBank((ushort)ConstantValues.nc(9), (byte)ConstantValues.nc(11), (byte)ConstantValues.nc(4), ds, node);
    }

    protected override void HandleLanralinValueMessage(CommunicationMessage message)
    {
        byte[] lanralinValueData = (byte[])message.Data.Clone();
        // A copy of message.Data is reversed, so the message's bytes stay as received, and the
        // read offset applies to the reversed copy.
        if (BitConverter.IsLittleEndian) Array.Reverse(lanralinValueData);
        // ToUInt16 reads two bytes from the reversed copy, and the result is widened to int before
        // it is stored.
        int lanralinValue = BitConverter.ToUInt16(lanralinValueData, ConstantValues.nc(1));
        FeatureData[FeatureSet.Briretec.LanralinValue].Rows.Add(lanralinValue);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
    {
        // Reversing on big-endian hosts leaves both arrays low byte first, matching what
        // HandlePwmMessage expects when it reads them back.
        byte[] pwmPeriodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantValues.nc(3)));
        if (!BitConverter.IsLittleEndian) Array.Reverse(pwmPeriodBytes);
        // A pwmWidthValue of 70000 or -1 makes Convert.ToUInt16 throw OverflowException before the
        // bank is unlocked, so nothing is written.
        byte[] pwmWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian) Array.Reverse(pwmWidthBytes);

        byte[] setting11Bytes = new byte[ConstantValues.nc(6)];
        setting11Bytes[ConstantValues.nc(1)] = pwmPeriodBytes[ConstantValues.nc(1)];
        setting11Bytes[ConstantValues.nc(0)] = pwmPeriodBytes[ConstantValues.nc(0)];
        setting11Bytes[ConstantValues.nc(4)] = pwmWidthBytes[ConstantValues.nc(1)];
        // The enabled flag shares one byte with the width: it is set with an OR mask or cleared
        // with an AND mask, and HandlePwmMessage undoes this by reading a bit, then masking that
        // byte.
        setting11Bytes[ConstantValues.nc(2)] = (byte)(featureEnabled ? pwmWidthBytes[ConstantValues.nc(0)] | ConstantValues.nc(14) : pwmWidthBytes[ConstantValues.nc(0)] & ConstantValues.nc(13));
        // Unlock the memory bank
        UnlockMemoryBank((ushort)ConstantValues.nc(7), node);
        WriteMemoryBank((ushort)ConstantValues.nc(7), (byte)ConstantValues.nc(6), setting11Bytes, node);
        // Lock the memory bank
        LockMemoryBank((ushort)ConstantValues.nc(7), node);
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        // The array is not copied, and this method only reads from it.
        byte[] setting11Data = message.Data;

        bool featureEnabled = false;
        byte[] pwmPeriodData = new byte[ConstantValues.nc(4)];
        byte[] pwmPeriodByte = new byte[ConstantValues.nc(4)];

        pwmPeriodData[ConstantValues.nc(1)] = setting11Data[ConstantValues.nc(1)];
        pwmPeriodData[ConstantValues.nc(0)] = setting11Data[ConstantValues.nc(0)];
        pwmPeriodByte[ConstantValues.nc(1)] = setting11Data[ConstantValues.nc(4)];
        pwmPeriodByte[ConstantValues.nc(0)] = setting11Data[ConstantValues.nc(2)];
        // This swap mirrors the write side, so BitConverter sees the same byte layout on any host.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodData);
            Array.Reverse(pwmPeriodByte);
        }

        // BitArray numbers bits least-significant first, so bit i of byte k is index 8k+i; the
        // flag is read here, before the mask below removes it.
        BitArray bits = new BitArray(pwmPeriodByte);

        featureEnabled = bits[bits.Length - ConstantValues.nc(0)];
        // Masking out the flag bit keeps it out of the pulse-width row.
        pwmPeriodByte[ConstantValues.nc(0)] = (byte)(pwmPeriodByte[ConstantValues.nc(0)] & ConstantValues.nc(13));

        FeatureData[FeatureSet.Briretec.PwmEnabled].Rows.Add(featureEnabled);
        FeatureData[FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmPeriodByte, ConstantValues.nc(1)));
        FeatureData[FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriodData, ConstantValues.nc(1)));
    }

    protected override void WriteEnabledAndValue(bool enabled, int value, NetworkLayout.NetworkNode node)
    {
        byte[] newValue = new byte[ConstantValues.nc(4)];
        // Convert.ToInt32 gives 1 for true and 0 for false.
        newValue[ConstantValues.nc(1)] = (byte)Convert.ToInt32(enabled);
        // The cast keeps only the low 8 bits, so in the default unchecked context 300 is stored as
        // 44.
        newValue[ConstantValues.nc(0)] = (byte)value;
        // Unlock The Memory Bank
        UnlockMemoryBank((ushort)ConstantValues.nc(8), node);
        WriteMemoryBank((ushort)ConstantValues.nc(8), (byte)ConstantValues.nc(6), newValue, node);
        LockMemoryBank((ushort)ConstantValues.nc(8), node);
    }

    protected override void ReadPwmBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.nc(7), (byte)ConstantValues.nc(6), (byte)ConstantValues.nc(6), HandlePwmMessage, node);
    }

    protected override void ReadValueBank(NetworkLayout.NetworkNode node)
    {
        // Reads the bank that WriteEnabledAndValue writes, at a different address from
        // ReadEnabledBank.
        ReadMemoryBank((ushort)ConstantValues.nc(8), (byte)ConstantValues.nc(10), (byte)ConstantValues.nc(0), HandleValueMessage, node);
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte possibleValue = message.Data[ConstantValues.nc(1)];
        FeatureData[FeatureSet.Briretec.Value].Rows.Add(possibleValue);
    }

    protected override void ReadEnabledBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.nc(8), (byte)ConstantValues.nc(6), (byte)ConstantValues.nc(0), HandleEnabledMessage, node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        byte featureState = message.Data[ConstantValues.nc(1)];
        // Only a byte equal to the constant counts as enabled; any other value adds false.
        FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(featureState == ConstantValues.nc(0));
    }
}
