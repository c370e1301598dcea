/*
 * Reads and writes Briretec feature settings on a network node through its memory banks, and
 * stores the decoded results as rows in FeatureData tables. Most Read methods request a bank
 * region with ReadMemoryBank and pass a Process method as the callback that decodes the reply;
 * ReadStartupBanks and ReadLanralinValue pass dr and ds instead. Write methods build a
 * little-endian buffer and call WriteMemoryBank between UnlockMemoryBank and LockMemoryBank. The
 * Lanralin enabled result depends on a flag kept in _LANRALIN_ENABLED_VALUE between two separate
 * replies.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Utility;
using CommLayer;
using DeviceLayerInterface;


internal partial class TagFeatureReader : TagNodeBase
{
    public TagFeatureReader(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // These are the two banks that the write methods unlock, write and lock.
        return new List<ushort>() { 0x07, 0x08 };
    }

    protected override void ReadStartupBanks(NetworkNode node)
    {
        // The address nc(10) is requested before nc(11), because the nc(11) reply is decoded using
        // the flag set from the nc(10) reply.
        ReadMemoryBank((ushort)ConstantLookup.nc(9), (byte)ConstantLookup.nc(10), 0x01, dr, node);
        ReadMemoryBank((ushort)ConstantLookup.nc(9), (byte)ConstantLookup.nc(11), 0x04, dr, node);
    }


    /// <summary>
    /// This field holds the result of the nc(10) reply until the nc(11) reply arrives. It starts
    /// false, so an nc(11) reply that comes first records false.
    /// </summary>
    bool _LANRALIN_ENABLED_VALUE = false;

    protected override void ProcessLanralinEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantLookup.nc(9) && message.Addr == ConstantLookup.nc(10))
        {
            // The flag is true only when the first data byte is exactly 0x04.
            _LANRALIN_ENABLED_VALUE = message.Data[0] == 0x04;
        }

        else if (message.DC == ConstantLookup.nc(9) && message.Addr == ConstantLookup.nc(11))
        {
            // This reads the first two bytes in the host's byte order.
            UInt16 valueR = BitConverter.ToUInt16(message.Data, 0);

            // The result is true only if the earlier flag is set and the value differs from
            // nc(12).
            bool enVal = _LANRALIN_ENABLED_VALUE ? valueR != ConstantLookup.nc(12) : false;

            FeatureData[Utility.FeatureSet.Briretec.LanralinEnabled].Rows.Add(enVal);

        }

    }

    protected override void ReadLanralinValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.nc(9), (byte)ConstantLookup.nc(11), 0x04, ds, node);
    }

    protected override void ProcessLanralinValueMessage(CommunicationMessage message)
    {

        // Copying the two bytes means the reverse below leaves message.Data unchanged.
        Byte[] data = new Byte[] { message.Data[0], message.Data[1] };

        if (BitConverter.IsLittleEndian)
        {
            // The device sends this value big-endian. This reverses a copy of its first two bytes. For
            // example, bytes 0x01 0x02 give 0x0102 = 258.
            Array.Reverse(data);
        }

        int returnedValue = BitConverter.ToUInt16(data, 0);
        FeatureData[Utility.FeatureSet.Briretec.LanralinValue].Rows.Add(returnedValue);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        UInt16 _10VValue = Convert.ToUInt16(ConstantLookup.nc(3));
        // The bytes are put in little-endian order on every host.
        Byte[] shiftedBytes = BitConverter.GetBytes(_10VValue);

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(shiftedBytes);
        }

        Byte[] pwmWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidthBytes);
        }

        byte[] bufferToWrite = new byte[6];

        bufferToWrite[0] = shiftedBytes[0];
        bufferToWrite[1] = shiftedBytes[1];
        bufferToWrite[4] = pwmWidthBytes[0];
        // Byte 2 holds the high byte of pwmWidthValue. It is ORed with nc(14) when enabled and
        // masked with nc(13) otherwise. Bytes 3 and 5 stay zero.
        bufferToWrite[2] = (featureEnabled) ? (byte)(pwmWidthBytes[1] | ConstantLookup.nc(14)) : (byte)(pwmWidthBytes[1] & ConstantLookup.nc(13));

        // The write is placed between unlock and lock so that the bank is locked again afterwards.
        UnlockMemoryBank(0x07, node);
        WriteMemoryBank(0x07, 0x06, bufferToWrite, node);
        LockMemoryBank(0x07, node);
    }

    protected override void ProcessPwmBankMessage(CommunicationMessage message)
    {

        Byte[] shiftedBytes = { 0x00, 0x00, 0x00, 0x00 };

        Byte[] pwmWidthBytes = { 0x00, 0x00, 0x00, 0x00 };

        Byte[] data = message.Data;

        // This mirrors the write layout: bytes 0 and 1 form the period, and bytes 4 and 2 form the
        // low and high bytes of the pulse width.
        pwmWidthBytes[0] = data[0];
        pwmWidthBytes[1] = data[1];
        shiftedBytes[0] = data[4];
        shiftedBytes[1] = data[2];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidthBytes);
            Array.Reverse(shiftedBytes);
        }

        BitArray ba = new BitArray(new byte[] { data[2] });

        // BitArray numbers bits from the least significant, so the last index of this one-byte
        // array is bit 7 of data[2].
        bool pwmEnabled = ba[ba.Length - 1];

        // This applies the same nc(13) mask the writer uses, clearing the flag bits from the high
        // byte of the pulse width.
        shiftedBytes[1] = (byte)(shiftedBytes[1] & ConstantLookup.nc(13));

        FeatureData[Utility.FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmWidthBytes, 0));
        FeatureData[Utility.FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(shiftedBytes, 0));
        FeatureData[Utility.FeatureSet.Briretec.PwmEnabled].Rows.Add(pwmEnabled);
    }
    protected override void WriteEnabledValue(bool enabled, int value, NetworkNode node)
    {
        // The byte from Convert.ToByte(enabled) is 1 or 0, which matches what
        // ProcessEnabledMessage checks. The cast keeps only the low byte of value, so 300 is
        // stored as 44.
        byte[] buffer = new byte[] { Convert.ToByte(enabled), (byte)value, 0x00, 0x00 };

        UnlockMemoryBank(0x08, node);
        WriteMemoryBank(0x08, 0x06, buffer, node);
        LockMemoryBank(0x08, node);
    }

    protected override void ReadPwmBank(NetworkNode node)
    {
        ReadMemoryBank(0x07, 0x06, 0x06, ProcessPwmBankMessage, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank(0x08, (byte)ConstantLookup.nc(10), 0x01, ProcessValueMessage, node);
    }

    protected override void ProcessValueMessage(CommunicationMessage message)
    {
        byte returnedValue = message.Data[0];
        FeatureData[Utility.FeatureSet.Briretec.Value].Rows.Add(returnedValue);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(0x08, 0x06, 0x01, ProcessEnabledMessage, node);
    }

    protected override void ProcessEnabledMessage(CommunicationMessage message)
    {
        // Any byte other than 0x01 is read as disabled.
        bool returnedValue = message.Data[0] == 0x01;
        FeatureData[Utility.FeatureSet.Briretec.Enabled].Rows.Add(returnedValue);
    }
}
