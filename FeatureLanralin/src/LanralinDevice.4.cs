/*
 * Reads and writes one feature's settings in two memory banks on a network node and turns the
 * replies into rows in the FeatureData tables. The poll and read methods queue bank reads with a
 * callback, and each handler decodes its reply's bytes. The write methods build a byte payload and
 * send it between an unlock and a lock of the target bank. HandleEnableMessage keeps _enabledValue
 * between replies, so the reply from the enable address must be handled before the reply from the
 * value address.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using CommLayerInterface;
using Utility;
using System.Data;
using NetworkLayout;

internal class LanralinDevice : FeatureController
{
    public LanralinDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Both listed banks are the ones this class reads and writes: one holds the PWM configuration,
    /// the other holds the enable flag and the value.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (UInt16)ConstantTable.nm(6), (UInt16)ConstantTable.nm(7) };
    }

    protected override void PollStatusBanks(NetworkNode node)
    {
        // The enable address is read before the value address, and both replies go to the same
        // callback.
        ReadMemoryBank((UInt16)ConstantTable.nm(7), (Byte)ConstantTable.nm(8), (Byte)ConstantTable.nm(0), new Action<CommunicationMessage>(dz), node);
        ReadMemoryBank((UInt16)ConstantTable.nm(7), (Byte)ConstantTable.nm(9), (Byte)ConstantTable.nm(3), new Action<CommunicationMessage>(dz), node);
    }

    protected override void PollFeatureValue(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.nm(7), (Byte)ConstantTable.nm(9), (Byte)ConstantTable.nm(3), new Action<CommunicationMessage>(HandleValueMessage), node);
    }

    protected override void ReadPwmConfig(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.nm(6), (Byte)ConstantTable.nm(5), (Byte)ConstantTable.nm(5), new Action<CommunicationMessage>(HandlePwmConfigMessage), node);
    }

    protected override void EnableLanralin(bool enabled, NetworkNode node)
    {
        Byte enabledByte = (Byte)(enabled ? ConstantTable.nm(3) : ConstantTable.nm(1));

        // Each write in this class sits between an unlock and a lock of the same bank.
        UnlockMemoryBank((UInt16)ConstantTable.nm(7), node);
        Byte[] data = new Byte[ConstantTable.nm(0)];
        data[ConstantTable.nm(1)] = enabledByte;
        WriteMemoryBank((UInt16)ConstantTable.nm(7), (Byte)ConstantTable.nm(8), data, node);
        LockMemoryBank((UInt16)ConstantTable.nm(7), node);
    }

    protected override void WriteValueToBank(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for a value below 0 or above 65535, before
        // anything is unlocked or written.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        // On little-endian hosts the bytes are reversed, so the bank gets the high byte first.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse((Array)valueBytes);
        }

        byte[] data = new byte[ConstantTable.nm(3)];
        data[ConstantTable.nm(1)] = valueBytes[ConstantTable.nm(1)];
        data[ConstantTable.nm(0)] = valueBytes[ConstantTable.nm(0)];

        UnlockMemoryBank((UInt16)ConstantTable.nm(7), node);
        WriteMemoryBank((UInt16)ConstantTable.nm(7), (Byte)ConstantTable.nm(9), data, node);
        LockMemoryBank((UInt16)ConstantTable.nm(7), node);
    }

    protected override void WritePwmSettings(Boolean featureEnabled, Int32 pwmWidthValue, NetworkNode node)
    {
        // The PWM fields go out low byte first: bytes are reversed only on big-endian hosts, the
        // opposite of WriteValueToBank.
        byte[] periodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.nm(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse((Array)periodBytes);
        }

        byte[] widthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse((Array)widthBytes);
        }

        Byte[] toReturn = new Byte[ConstantTable.nm(5)];
        toReturn[ConstantTable.nm(1)] = periodBytes[ConstantTable.nm(1)];
        toReturn[ConstantTable.nm(0)] = periodBytes[ConstantTable.nm(0)];
        toReturn[ConstantTable.nm(3)] = widthBytes[ConstantTable.nm(1)];
        // The enable flag shares a byte with one of the width bytes: one mask sets its bit when
        // enabled, and the other clears it.
        toReturn[ConstantTable.nm(10)] = (featureEnabled == true ? (byte)(widthBytes[ConstantTable.nm(0)] | ConstantTable.nm(12)) : (byte)(widthBytes[ConstantTable.nm(0)] & ConstantTable.nm(11)));

        UnlockMemoryBank((UInt16)ConstantTable.nm(6), node);
        WriteMemoryBank((UInt16)ConstantTable.nm(6), (Byte)ConstantTable.nm(5), toReturn, node);
        LockMemoryBank((UInt16)ConstantTable.nm(6), node);
    }

    protected override void HandleEnableMessage(CommunicationMessage message)
    {
        // This branch only records the flag; the value-address branch below reads it.
        if (message.DC == ConstantTable.nm(7) && message.Addr == ConstantTable.nm(8))
        {
            _enabledValue = message.Data[ConstantTable.nm(1)] == ConstantTable.nm(3);
            return;
        }

        if (message.DC == ConstantTable.nm(7) && message.Addr == ConstantTable.nm(9))
        {
            // The first indexed byte is shifted up 8 bits, so it is read as the high byte, the
            // same order WriteValueToBank writes.
            int value = (message.Data[ConstantTable.nm(1)] << 8) | message.Data[ConstantTable.nm(0)];

            Boolean featureEnabled;
            // When the stored flag is off, the result depends only on table constants, not on the
            // value read.
            if (_enabledValue)
            {
                featureEnabled = (value == ConstantTable.nm(2) ? 1 : 0) == ConstantTable.nm(1);
            }
            else
            {
                featureEnabled = ConstantTable.nm(1) != 0;
            }

            object[] row = new object[ConstantTable.nm(0)];
            row[ConstantTable.nm(1)] = featureEnabled;
            FeatureData[Utility.FeatureSet.Lanralin.Enabled].Rows.Add(row);
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] dataArray = message.Data;
        // Reversing on little-endian hosts makes the reply read as big-endian.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse((Array)dataArray);
        }

        int value = BitConverter.ToUInt16(dataArray, ConstantTable.nm(1));

        object[] row = new object[ConstantTable.nm(0)];
        row[ConstantTable.nm(1)] = value;
        FeatureData[Utility.FeatureSet.Lanralin.Value].Rows.Add(row);
    }

    protected override void HandlePwmConfigMessage(CommunicationMessage message)
    {
        Byte[] dataArray = message.Data;

        Byte[] periodBytes = new Byte[ConstantTable.nm(3)];
        periodBytes[ConstantTable.nm(1)] = dataArray[ConstantTable.nm(1)];
        periodBytes[ConstantTable.nm(0)] = dataArray[ConstantTable.nm(0)];

        Byte[] widthBytes = new Byte[ConstantTable.nm(3)];
        widthBytes[ConstantTable.nm(1)] = dataArray[ConstantTable.nm(3)];
        // The width is rebuilt from the same two positions that WritePwmSettings fills, so it
        // includes the byte that carries the enable bit.
        widthBytes[ConstantTable.nm(0)] = dataArray[ConstantTable.nm(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse((Array)periodBytes);
            Array.Reverse((Array)widthBytes);
        }

        // The enable flag is taken from one bit counted back from the end of the BitArray. The
        // mask below then clears that bit so it does not add to the pulse width.
        BitArray bits = new BitArray(widthBytes);
        Boolean featureEnabled = bits[bits.Length - ConstantTable.nm(0)];
        widthBytes[ConstantTable.nm(0)] = (Byte)(widthBytes[ConstantTable.nm(0)] & ConstantTable.nm(11));

        object[] periodRow = new object[ConstantTable.nm(0)];
        // ToInt16 reads the period and the width as signed values.
        periodRow[ConstantTable.nm(1)] = BitConverter.ToInt16(periodBytes, ConstantTable.nm(1));
        // Every reply adds a new row to each table, so rows build up instead of replacing the last
        // one.
        FeatureData[Utility.FeatureSet.Lanralin.PwmPeriod].Rows.Add(periodRow);

        object[] widthRow = new object[ConstantTable.nm(0)];
        widthRow[ConstantTable.nm(1)] = BitConverter.ToInt16(widthBytes, ConstantTable.nm(1));
        FeatureData[Utility.FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(widthRow);

        object[] enabledRow = new object[ConstantTable.nm(0)];
        enabledRow[ConstantTable.nm(1)] = featureEnabled;
        FeatureData[Utility.FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabledRow);
    }
}
