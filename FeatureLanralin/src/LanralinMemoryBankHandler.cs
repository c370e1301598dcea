/*
 * Reads and writes a device's Lanralin settings in two memory banks, and turns the replies into
 * rows of the inherited FeatureData tables. RequestFeatureBanks and ReadPWMRequested start reads
 * whose replies arrive at the Handle methods. Those handlers decode the bytes and add one row per
 * value. Each write method unlocks a bank, writes to it and locks it again. The enable read stores
 * _enabledValue, which the later value read at the second address depends on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LanralinMemoryBankHandler : FeatureDeviceBase
{
    public LanralinMemoryBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        // Lists the same two banks that the read and write methods below access.
        return new List<ushort> { (ushort)ConstantLookup.ol(6), (ushort)ConstantLookup.ol(7) };
    } 

    protected override void RequestFeatureBanks(NetworkNode node)
    {
        // The reply to the enable address should be handled first, because HandleLanralinMessage
        // uses the _enabledValue it sets when it decodes the second reply.
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), (byte)ConstantLookup.ol(0), HandleLanralinMessage, node);
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), HandleLanralinMessage, node);
    }

    protected override void ReadPWMRequested(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), HandleLanralinValueMessage, node);
    }

    protected override void ControlActuator(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(6), (byte)ConstantLookup.ol(5), (byte)ConstantLookup.ol(5), HandlePwmMessage, node);
    }
              
    protected override void ControlActuatorValue(bool enabled, NetworkNode node)
    {
        // The enable byte is one of two fixed constants; HandleLanralinMessage reads enabled back only
        // when the byte equals the first of them.
        byte newValue = (enabled) ? (byte)ConstantLookup.ol(3) : (byte)ConstantLookup.ol(1);

        // Every write here is wrapped in the same unlock, write, lock sequence on the target bank.
        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);

        byte[] messageDataArray = new byte[ConstantLookup.ol(0)];
        messageDataArray[ConstantLookup.ol(1)] = newValue;
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), messageDataArray, node);

        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void WriteLanralinValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. After the
        // reverse on little-endian hosts, the bytes are in big-endian order.
        byte[] valueArray = System.BitConverter.GetBytes(Convert.ToUInt16(value));
        if (System.BitConverter.IsLittleEndian)
        {
            Array.Reverse(valueArray);
        }

        byte[] messageDataArray = new byte[ConstantLookup.ol(3)];
        // Copies the converted bytes index for index, so the message keeps the big-endian order.
        messageDataArray[ConstantLookup.ol(1)] = valueArray[ConstantLookup.ol(1)];
        messageDataArray[ConstantLookup.ol(0)] = valueArray[ConstantLookup.ol(0)];

        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), messageDataArray, node);
        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Unlike WriteLanralinValue, period and width are kept in little-endian order, because
        // they are reversed only on big-endian hosts.
        byte[] periodArray = System.BitConverter.GetBytes(Convert.ToUInt16(ConstantLookup.ol(4)));
        if (!System.BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodArray); 
        }

        byte[] widthArray = System.BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!System.BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthArray);
        }

        byte[] messageDataArray = new byte[ConstantLookup.ol(5)];

        messageDataArray[ConstantLookup.ol(1)] = periodArray[ConstantLookup.ol(1)];
        messageDataArray[ConstantLookup.ol(0)] = periodArray[ConstantLookup.ol(0)];
        messageDataArray[ConstantLookup.ol(3)] = widthArray[ConstantLookup.ol(1)];
        // The enable flag shares a byte with the width. That byte is ORed with ol(12) when enabled
        // and ANDed with ol(11) otherwise, and HandlePwmMessage undoes this with the same mask.
        messageDataArray[ConstantLookup.ol(10)] = (featureEnabled)
            ? (byte)(widthArray[ConstantLookup.ol(0)] | ConstantLookup.ol(12))
            : (byte)(widthArray[ConstantLookup.ol(0)] & ConstantLookup.ol(11));

        UnlockMemoryBank((ushort)ConstantLookup.ol(6), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(6), (byte)ConstantLookup.ol(5), messageDataArray, node);
        LockMemoryBank((ushort)ConstantLookup.ol(6), node);
    }

    protected override void HandleLanralinMessage(CommunicationMessage message)
    {
        // Both replies from RequestFeatureBanks come here, and the address tells them apart. A
        // reply from any other bank or address adds no row.
        if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(8))
        {
            _enabledValue = message.Data[ConstantLookup.ol(1)] == ConstantLookup.ol(3);
        }
        else if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(9))
        {
            // Treats the byte at index ol(1) as the high byte and the byte at ol(0) as the low
            // byte.
            int valueFromDevice = (message.Data[ConstantLookup.ol(1)] << 8) | message.Data[ConstantLookup.ol(0)];

            bool booleanValue = (_enabledValue)
                ? (valueFromDevice == ConstantLookup.ol(2) ? 1 : 0) == ConstantLookup.ol(1)
                : ConstantLookup.ol(1) != 0;

            // DataRowCollection.Add(object[]) builds a new row from these values; any column not
            // given a value gets its default.
            object[] row = new object[ConstantLookup.ol(0)];
            row[ConstantLookup.ol(1)] = booleanValue;
            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(row);
        }
    }

    protected override void HandleLanralinValueMessage(CommunicationMessage message)
    {
        byte[] rxData = message.Data;

        // Array.Reverse works in place, so message.Data itself is left reversed after this handler
        // runs.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(rxData);
        }

        int value = BitConverter.ToUInt16(rxData, ConstantLookup.ol(1));

        object[] row = new object[ConstantLookup.ol(0)];
        row[ConstantLookup.ol(1)] = value;
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(row);
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] rxBytes = message.Data;

        // Splits the reply into a period pair and a width pair, which are then read as
        // little-endian values below.
        byte[] periodByte = new byte[ConstantLookup.ol(3)];
        periodByte[ConstantLookup.ol(1)] = rxBytes[ConstantLookup.ol(1)];
        periodByte[ConstantLookup.ol(0)] = rxBytes[ConstantLookup.ol(0)];

        byte[] widthByte = new byte[ConstantLookup.ol(3)];
        widthByte[ConstantLookup.ol(1)] = rxBytes[ConstantLookup.ol(3)];
        widthByte[ConstantLookup.ol(0)] = rxBytes[ConstantLookup.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodByte);
            Array.Reverse(widthByte);
        }

        BitArray widthBits = new BitArray(widthByte);
        // Reads the enable flag from the last bit of the width's bit view before the mask clears
        // it. This keeps the enable flag out of the width value.
        bool isEnabled = widthBits[widthBits.Length - ConstantLookup.ol(0)];

        // Applies the same ol(11) mask that WritePwmSettings uses for a disabled write, so the
        // pulse width is reported without the flag.
        widthByte[ConstantLookup.ol(0)] = (byte)(widthByte[ConstantLookup.ol(0)] & ConstantLookup.ol(11));

        object[] periodRow = new object[ConstantLookup.ol(0)];
        // ToInt16 is signed, so a stored value with its top bit set comes out negative.
        periodRow[ConstantLookup.ol(1)] = BitConverter.ToInt16(periodByte, ConstantLookup.ol(1));
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(periodRow);

        object[] widthRow = new object[ConstantLookup.ol(0)];
        widthRow[ConstantLookup.ol(1)] = BitConverter.ToInt16(widthByte, ConstantLookup.ol(1));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(widthRow);

        // Adds one row each for period, width and enabled per reply.
        object[] enabledRow = new object[ConstantLookup.ol(0)];
        enabledRow[ConstantLookup.ol(1)] = isEnabled;
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabledRow);
    }
}
