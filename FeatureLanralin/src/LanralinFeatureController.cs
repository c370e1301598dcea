/*
 * Reads and writes a device feature's settings in memory banks on a network node, and turns the
 * asynchronous replies into rows of FeatureData tables. Each read calls ReadMemoryBank with a
 * bank, offset and length plus a reply handler. That handler later decodes message.Data and
 * appends rows to the matching FeatureData entry. Each write encodes values into a byte buffer and
 * wraps WriteMemoryBank in an unlock and lock of the same bank. The Briretec methods clear a table
 * before queueing its read through QueueAction, and a nonzero PWM-enabled reply queues fresh reads
 * of the Briretec enabled and value fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class LanralinFeatureController : MemoryBankDevice2
{
    public LanralinFeatureController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Names the two banks used by the Lanralin reads and writes below: the PWM bank, and the bank
    /// holding the enable flag and the value.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantSource.ol(6),
            (ushort)ConstantSource.ol(7)
        };
    }

    #region Override Reader Generic Device

    /// <summary>
    /// Both reads go to ProcessEnabledReply. The one-byte read is issued first because the combined
    /// result uses whatever _enabledValue holds when the value reply arrives.
    /// </summary>
    protected override void ReadLanralinBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(8),
            1,
            ProcessEnabledReply, node);
        ReadMemoryBank((ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(9),
            (byte)ConstantSource.ol(3),
            ProcessEnabledReply, node);
    }

    /// <summary>
    /// Uses the same offset and length as the second read in ReadLanralinBanks, but
    /// ProcessValueReply stores the raw value instead of the combined enabled result.
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7),
            (byte)ConstantSource.ol(9),
            (byte)ConstantSource.ol(3),
            ProcessValueReply, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        // Offset and length are the same constant. WritePwmSettings writes a buffer of that length
        // at that offset, laid out the way ProcessPwmReply parses it.
        ReadMemoryBank((ushort)ConstantSource.ol(6),
            (byte)ConstantSource.ol(5),
            (byte)ConstantSource.ol(5),
            ProcessPwmReply, node);
    }

    /// <summary>
    /// Write enable state to memory bank
    /// </summary>
    /// <param name="enabled"></param>
    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        // Enabled writes the constant that ProcessEnabledReply compares the flag byte against, so
        // a written true reads back as enabled. False writes zero.
        byte enable = enabled ? (byte)ConstantSource.ol(3) : (byte)0x00;
        // Unlock, write and lock are called in this order on one bank, as in the other write
        // methods.
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7),
                        (byte)ConstantSource.ol(8),
                        new byte[] { enable },
                        node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }


    /// <summary>
    /// Write value to memory bank
    /// </summary>
    /// <param name="value"></param>
    protected override void WriteUInt16Value(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535. For 300, GetBytes
        // gives 2C 01 on a little-endian host and the reverse makes it 01 2C, so the high byte
        // goes first, as the reply handlers decode it.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        // Only the first two bytes are filled; any further bytes of the buffer stay zero.
        byte[] databuf = new byte[ConstantSource.ol(3)];
        databuf[0] = data[0];
        databuf[1] = data[1];
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7),
                        (byte)ConstantSource.ol(9),
                        databuf,
                        node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    /// <summary>
    /// Write PWM feature enabled state to memory bank
    /// </summary>
    /// <param name="featureEnabled"></param>
    /// <param name="pwmWidthValue"></param>
    protected override void WritePwmSettings(bool featureEnabled,
                                                    int pwmWidthValue, NetworkNode node)
    {
        // Unlike WriteUInt16Value, these fields are kept low byte first: the reverse runs only on
        // big-endian hosts.
        byte[] withPwm = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(withPwm);

        byte[] pulseWidthData = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pulseWidthData);

        // Bytes 0 and 1 carry the fixed value that ProcessPwmReply reads back as the period. The
        // pulse width follows at the two offsets that the reply side reads.
        byte[] data = new byte[ConstantSource.ol(5)];

        data[0] = withPwm[0];
        data[1] = withPwm[1];
        data[ConstantSource.ol(3)] = pulseWidthData[0];
        // The enable flag shares the pulse width's high byte. OR with one mask sets it, and AND
        // with the other mask clears it.
        data[ConstantSource.ol(10)] = (byte)(featureEnabled == true ?
                                (pulseWidthData[1] | ConstantSource.ol(12)) :
                                (pulseWidthData[1] & ConstantSource.ol(11)));
        UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
        WriteMemoryBank((ushort)ConstantSource.ol(6),
                        (byte)ConstantSource.ol(5),
                        data,
                        node);
        LockMemoryBank((ushort)ConstantSource.ol(6), node);
    }

    #endregion

    #region Handle Async Reply Message

    protected override void ProcessEnabledReply(CommunicationMessage message)
    {
        // Replies from any other bank are ignored.
        if (message.DC == ConstantSource.ol(7))
        {
            // Both reads issued by ReadLanralinBanks share this handler and are told apart by address.
            if (message.Addr == ConstantSource.ol(8))
            {
                // Caches the flag for the next value reply. It is true only when the byte equals
                // the constant written for enabled.
                _enabledValue = message.Data[0] == ConstantSource.ol(3);
            }
            else if (message.Addr == ConstantSource.ol(9))
            {
                // Read high byte first, like ProcessValueReply.
                int value = (message.Data[0] << 8) | message.Data[1];
                // For bytes 01 2C the value is 300. The row is true only if the cached flag is set
                // and the value differs from the compared constant.
                bool result = _enabledValue && value != ConstantSource.ol(2);
                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(result);
            }
        }
    }

    protected override void ProcessValueReply(CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            // Array.Reverse works in place, so message.Data stays reversed afterwards. For a
            // two-byte reply 01 2C on a little-endian host, the reversed bytes 2C 01 give 300.
            Array.Reverse(data);
        }
        int value = BitConverter.ToUInt16(data, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
    }

    protected override void ProcessPwmReply(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] pwmPeriod = new byte[ConstantSource.ol(3)];
        pwmPeriod[0] = data[0];
        pwmPeriod[1] = data[1];

        byte[] pulseWidth = new byte[ConstantSource.ol(3)];
        pulseWidth[0] = data[ConstantSource.ol(3)];
        pulseWidth[1] = data[ConstantSource.ol(10)];

        // Both fields arrive low byte first, so only big-endian hosts reorder them before
        // BitConverter reads them.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriod);
            Array.Reverse(pulseWidth);
        }

        BitArray result = new BitArray(pulseWidth);

        // BitArray numbers bits from the lowest bit of the first byte, so the last index is the
        // top bit of the array's last byte. On a little-endian host that byte is pulseWidth[1],
        // which carries the flag written by WritePwmSettings.
        bool isPwmEnabled = result[result.Length - 1];

        // Clears the flag with the same mask WritePwmSettings uses, so the width row holds only
        // the width.
        pulseWidth[1] = (byte)(pulseWidth[1] & ConstantSource.ol(11));

        // Both fields are read as signed Int16, and the three rows are added together for each
        // reply.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriod, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulseWidth, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(isPwmEnabled);
    }
    #endregion

    #region BRIRETEC

    internal void ScheduleBriretecReset(NetworkNode node)
    {
        // Each table is emptied before its read is queued, so old rows are gone before the new
        // reply adds one.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        QueueAction(() => ReadBriretecEnabled(node),
                    FeatureSet.Lanralin.BriretecEnabled,
                    (ReadWriteStatus)ConstantSource.ol(3),
                    node);
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node),
                    FeatureSet.Lanralin.BriretecValue,
                    (ReadWriteStatus)ConstantSource.ol(3),
                    node);
    }

    internal void ReadBriretecEnabled(NetworkNode node)
    {
        // The enabled and value fields sit in the same bank at different offsets, one byte each.
        ReadMemoryBank((ushort)ConstantSource.ol(13),
            (byte)ConstantSource.ol(5),
            1,
            ProcessBriretecEnabledReply, node);
    }

    internal void ProcessBriretecEnabledReply(CommunicationMessage message)
    {
        byte value = message.Data[0];
        // Only a byte of exactly 1 counts as enabled. The value reply keeps the raw byte instead.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(value == 1);
    }

    internal void ScheduleBriretecValueRead(NetworkNode node)
    {
        // Queues the value read alone, clearing its table first as ScheduleBriretecReset does.
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node),
                    FeatureSet.Lanralin.BriretecValue,
                    (ReadWriteStatus)ConstantSource.ol(3),
                    node);
    }

    internal void ReadBriretecValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(13),
            (byte)ConstantSource.ol(8),
            1,
            ProcessBriretecValueReply, node);
    }

    internal void ProcessBriretecValueReply(CommunicationMessage message)
    {
        byte value = message.Data[0];
        FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(value);
    }

    internal void ScheduleBriretecPwmEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node),
                    FeatureSet.Lanralin.BriretecPwmEnabled,
                    (ReadWriteStatus)ConstantSource.ol(3),
                    node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        // The PWM-enabled byte is read from a different bank and offset than the other Briretec
        // fields.
        ReadMemoryBank((ushort)ConstantSource.ol(14),
            (byte)ConstantSource.ol(15),
            1,
            ProcessBriretecPwmEnabledReply, node);
    }

    internal void ProcessBriretecPwmEnabledReply(CommunicationMessage message)
    {
        byte value = message.Data[0];
        // PwmEnabled is true only for one specific constant.
        bool pwmEnabled = message.Data[0] == ConstantSource.ol(3);
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(pwmEnabled);
        // Any nonzero byte queues fresh enabled and value reads for the node the reply came from.
        if (value != 0)
        {
            ScheduleBriretecReset(message.Node);
        }
    }
    #endregion
}
