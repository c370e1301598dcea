/*
 * Reads and writes one device feature kept in node memory banks, using the base class's read,
 * write, unlock and lock helpers, and turns each reply into a row in a FeatureData table. Each
 * read names a bank, an address, a byte count and the callback that decodes the reply. Each write
 * unlocks its bank, writes, then locks it again. ReadEnabledBanks sends two reads whose replies
 * both go to HandleEnabledMessage. The first reply stores its flag in _enabledValue for the second
 * to use, so the flag reply has to arrive first. The Briretec methods queue more reads, and a
 * nonzero Briretec PWM reply queues the Briretec state reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

using Utility;


internal class LanralinFeature : DeviceFeatureBase
{
    /// <summary>
    /// Written by the flag reply and read by the value reply in HandleEnabledMessage, so it carries
    /// state from one callback to the next.
    /// </summary>
    private bool _enabledValue;

    public LanralinFeature(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() => new List<ushort>{
        (ushort)Constants.ol(6),
        (ushort)Constants.ol(7)
    };

    protected override void ReadEnabledBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.ol(7),
            (byte)Constants.ol(8),
            1, HandleEnabledMessage, node);
        // Two-byte read at the value address; its reply is combined with the flag from the read
        // above, which must be handled first.
        ReadMemoryBank((ushort)Constants.ol(7),
            (byte)Constants.ol(9),
            2, HandleEnabledMessage, node);
    }

    protected override void RequestAdvancedLightingData(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.ol(7),
            (byte)Constants.ol(9),
            2, HandleValueMessage, node);
    }

    protected override void RequestFeatureData(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.ol(6),
            (byte)Constants.ol(5),
            (byte)Constants.ol(5), HandlePwmMessage, node);
    }


    protected override void SetFeatureEnabled(bool enabled, NetworkNode node)
    {
        // The device stores 2 for on and 0 for off; HandleEnabledMessage counts only 2 as on.
        byte value = (byte)(enabled ? 2 : 0);

        // Unlocking before the write and locking after it keeps the bank locked outside this
        // method.
        UnlockMemoryBank((ushort)Constants.ol(7), node);
        WriteMemoryBank((ushort)Constants.ol(7),
            (byte)Constants.ol(8),
            new byte[] { value }, node);
        LockMemoryBank((ushort)Constants.ol(7), node);
    }


    protected override void WriteValueBank(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0..65535. The bytes are put high byte
        // first: 300 = 0x012C gives {0x2C,0x01} on a little-endian host, reversed to {0x01,0x2C},
        // which HandleEnabledMessage reads back as (0x01<<8)|0x2C = 300.
        byte[] valueInBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian) Array.Reverse(valueInBytes);

        var memDataArray = new byte[2];

        memDataArray[0] = valueInBytes[0];
        memDataArray[1] = valueInBytes[1];

        UnlockMemoryBank((ushort)Constants.ol(7), node);
        WriteMemoryBank((ushort)Constants.ol(7),
            (byte)Constants.ol(9),
            memDataArray, node);
        LockMemoryBank((ushort)Constants.ol(7), node);
    }


    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Unlike the value bank, the PWM bank is written low byte first, so bytes are reversed
        // only on big-endian hosts.
        byte[] value = BitConverter.GetBytes(Convert.ToUInt16(Constants.ol(4)));
        if (!BitConverter.IsLittleEndian) Array.Reverse(value);

        byte[] width;
        {
            byte[] temp = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
            if (!BitConverter.IsLittleEndian) Array.Reverse(temp);

            width = temp;
        }

        // Bytes 0 and 1 hold the period taken from Constants.ol(4) and byte 2 the low byte of the
        // width. The byte at index Constants.ol(10) holds the width's high byte, ORed with
        // Constants.ol(12) when enabled or masked with Constants.ol(11) when not.
        var memDataArray = new byte[Constants.ol(5)];

        memDataArray[0] = value[0];
        memDataArray[1] = value[1];
        memDataArray[2] = width[0];
        memDataArray[Constants.ol(10)] = (featureEnabled ? (byte)(width[1] | Constants.ol(12)) : (byte)(width[1] & Constants.ol(11)));

        UnlockMemoryBank((ushort)Constants.ol(6), node);
        WriteMemoryBank((ushort)Constants.ol(6), (byte)Constants.ol(5), memDataArray, node);
        LockMemoryBank((ushort)Constants.ol(6), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // The flag reply only sets the stored flag and adds no row.
        if (message.DC == Constants.ol(7) && message.Addr == Constants.ol(8))
        {
            _enabledValue = message.Data[0] == 2;
            return;
        }

        if (message.DC == Constants.ol(7) && message.Addr == Constants.ol(9))
        {
            // Decodes high byte first, so {0x01,0x2C} gives 300. The row is true only if the flag
            // was 2 and this value is not Constants.ol(2).
            int v = (message.Data[0] << 8) | message.Data[1];
            var result = _enabledValue && v != Constants.ol(2);
            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(new object[] { result });
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        var val = message.Data;
        // Reverses a high-byte-first reply so a little-endian host decodes it: {0x01,0x2C} becomes
        // {0x2C,0x01}, and ToUInt16 gives 0x012C = 300.
        if (BitConverter.IsLittleEndian) Array.Reverse(val);

        int v = BitConverter.ToUInt16(val, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(new object[] { v });
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        var data = message.Data;

        var period = new byte[2];
        period[0] = data[0];
        period[1] = data[1];

        var width = new byte[2];
        width[0] = data[2];
        width[1] = data[Constants.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
            Array.Reverse(width);
        }

        // On a little-endian host, the last bit of the BitArray is the top bit of width[1], the
        // high byte that WritePwmConfig changes to show the enabled state.
        var bits = new BitArray(width);
        var enabled = bits[bits.Length - 1];
        // Applies the same mask WritePwmConfig uses when disabling, so the flag does not change
        // the decoded pulse width.
        width[1] = (byte)(width[1] & Constants.ol(11));

        // ToInt16 is signed, so a period of 0x8000 or above shows up as a negative value.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(new object[] { BitConverter.ToInt16(period, 0) });
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(new object[] { BitConverter.ToInt16(width, 0) });
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(new object[] { enabled });
    }

    internal void QueueBriretecStateActions(NetworkNode node)
    {
        // Clearing each table before its read is queued leaves only the new reply's row in it.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        QueueAction(() => ReadBriretecEnabledBank(node), FeatureSet.Lanralin.BriretecEnabled, ReadWriteStatus.ReadData, node);

        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValueBank(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.ReadData, node);
    }

    internal void ReadBriretecEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(
                            (ushort)Constants.ol(13),
                            (byte)Constants.ol(5),
                            1,
                            HandleBriretecEnabledMessage,
                            node);
    }

    internal void HandleBriretecEnabledMessage(CommunicationMessage message)
    {
        var v = message.Data[0];

        var rows = FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows;
        // Only a byte equal to 1 counts as enabled; any other value adds false.
        object[] value = new object[] { (v == 1) };
        rows.Add(value);
    }

    internal void QueueBriretecValueActions(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValueBank(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.ReadData, node);
    }

    internal void ReadBriretecValueBank(NetworkNode node)
    {
        ReadMemoryBank(
                            (ushort)Constants.ol(13),
                            (byte)Constants.ol(8),
                            1,
                            ReadBriretecValueResponse,
                            node);
    }

    internal void ReadBriretecValueResponse(CommunicationMessage message)
    {
        var v = message.Data[0];

        var rows = FeatureData[FeatureSet.Lanralin.BriretecValue].Rows;
        object[] value = new object[] { v };
        rows.Add(value);
    }

    internal void QueueBriretecPwmActions(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmBank(node), FeatureSet.Lanralin.BriretecPwmEnabled, ReadWriteStatus.ReadData, node);
    }

    internal void ReadBriretecPwmBank(NetworkNode node)
    {
        ReadMemoryBank(
                            (ushort)Constants.ol(14),
                            (byte)Constants.ol(15),
                            1,
                            HandleBriretecPwmMessage,
                            node);
    }

    internal void HandleBriretecPwmMessage(CommunicationMessage message)
    {
        var r = message.Data[0];

        var rows = FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows;
        // The row is true only for 2.
        object[] value = new object[] { (r == 2) };
        rows.Add(value);

        // Any nonzero byte, even one recorded as false above, queues both state reads for the node
        // that sent the reply.
        if (r != 0) QueueBriretecStateActions(message.Node);
    }
}
