/*
 * Reads and writes a feature's settings held in two memory banks of a network node. One bank holds
 * an enabled flag and a value word; the other holds a PWM block with a period, a pulse width and
 * an enable bit packed into the width's high byte. Read methods send ReadMemoryBank requests, and
 * the replies arrive later through callbacks that decode the bytes and append rows to the
 * FeatureData tables. Each write method unlocks a bank, writes it and locks it again, in that
 * order. The value word travels high byte first, while the PWM block is stored low byte first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

using Utility;

/// <summary>
/// This class is responsible for sending and receiving the signals related to the LANRALIN feature.
/// </summary>
partial class LanralinFeatureHandler : MemoryBankHandler
{
    /// <summary>
    /// Bank numbers, addresses, lengths, byte indexes and bit masks all come from ConstantTable,
    /// and each is cast to ushort or byte where it is used.
    /// </summary>
    private static readonly int LanralinMemoryBank = ConstantTable.ol(7);
    private static readonly int PwmMemoryBank = ConstantTable.ol(6);
    private static readonly int EnabledAddress = ConstantTable.ol(8);
    private static readonly int ValueAddress = ConstantTable.ol(9);
    private static readonly int PwmConfigAddress = ConstantTable.ol(5);
    private static readonly int PwmConfigLength = ConstantTable.ol(5);
    private static readonly int WordLength = ConstantTable.ol(3);
    private static readonly int EnabledState = ConstantTable.ol(3);
    private static readonly int ValueOff = ConstantTable.ol(2);
    private static readonly int NominalPeriod = ConstantTable.ol(4);
    private static readonly int PulseWidthLowIndex = ConstantTable.ol(3);
    private static readonly int PulseWidthHighIndex = ConstantTable.ol(10);
    private static readonly int PwmDisableMask = ConstantTable.ol(11);
    private static readonly int PwmEnableMask = ConstantTable.ol(12);

    /// <summary>
    /// Constructor for LANRALIN class
    /// </summary>
    /// <param name="commManager"></param>
    public LanralinFeatureHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns list of memory banks used by current Feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists the PWM bank and the feature bank, the two banks this handler reads and writes.
        return new List<ushort>()
        {
            (ushort)PwmMemoryBank,
            (ushort)LanralinMemoryBank,
        };
    }

    /// <summary>
    /// Requests the enabled state and the value.
    /// </summary>
    protected override void ReadStatusBanks(NetworkNode node)
    {
        // Both reads share HandleEnabledMessage, which tells the replies apart by bank and
        // address. The value reply depends on _enabledValue already being set by the enabled
        // reply, so the result relies on the replies being handled in request order.
        this.ReadMemoryBank((ushort)LanralinMemoryBank, (byte)EnabledAddress, 1, HandleEnabledMessage, node);
        this.ReadMemoryBank((ushort)LanralinMemoryBank, (byte)ValueAddress, (byte)WordLength, HandleEnabledMessage, node);
    }

    /// <summary>
    /// Requests the value.
    /// </summary>
    protected override void ReadFeatureData(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)LanralinMemoryBank, (byte)ValueAddress, (byte)WordLength, HandleValueMessage, node);
    }

    /// <summary>
    /// Requests the PWM configuration.
    /// </summary>
    protected override void ReadPwmConfig(NetworkNode node)
    {
        // The whole PWM block is read in one request, so HandlePwmMessage can split the period,
        // width and enable bit out of a single buffer.
        this.ReadMemoryBank((ushort)PwmMemoryBank, (byte)PwmConfigAddress, (byte)PwmConfigLength, HandlePwmMessage, node);
    }

    /// <summary>
    /// Writes the enabled state.
    /// </summary>
    protected override void WriteFeatureData(bool enabled, NetworkNode node)
    {
        byte writeValue;

        // Disabled writes zero rather than a separate constant; HandleEnabledMessage treats any
        // byte other than EnabledState as disabled.
        if (enabled)
        {
            writeValue = (byte)EnabledState;
        }
        else
        {
            writeValue = 0;
        }

        // The bank is unlocked only for this single write and locked again straight after.
        UnlockMemoryBank((ushort)LanralinMemoryBank, node);
        WriteMemoryBank((ushort)LanralinMemoryBank, (byte)EnabledAddress, new byte[] { writeValue }, node);
        LockMemoryBank((ushort)LanralinMemoryBank, node);
    }

    /// <summary>
    /// Writes the value.
    /// </summary>
    protected override void WriteValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. Reversing
        // on little-endian hosts puts the high byte first, so 300 (0x012C) is written as 0x01,
        // 0x2C, which the read handlers decode back to 300.
        byte[] convertedValue = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
            Array.Reverse(convertedValue);

        // Only the first two bytes are filled; any further bytes of the word stay zero.
        byte[] writeValues = new byte[WordLength];

        writeValues[0] = convertedValue[0];
        writeValues[1] = convertedValue[1];

        UnlockMemoryBank((ushort)LanralinMemoryBank, node);
        WriteMemoryBank((ushort)LanralinMemoryBank, (byte)ValueAddress, writeValues, node);
        LockMemoryBank((ushort)LanralinMemoryBank, node);
    }

    /// <summary>
    /// Writes the PWM configuration: nominal period, pulse width and enable bit.
    /// </summary>
    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        byte[] convertedPeriodValue = BitConverter.GetBytes(Convert.ToUInt16(NominalPeriod));

        // Unlike WriteValue, the PWM block is little-endian, so bytes are reversed only on
        // big-endian hosts to keep the low byte first.
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(convertedPeriodValue);

        byte[] convertedWidthValue = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(convertedWidthValue);

        // The fixed NominalPeriod goes in bytes 0 and 1; the caller supplies only the width.
        byte[] writeValues = new byte[PwmConfigLength];

        writeValues[0] = convertedPeriodValue[0];
        writeValues[1] = convertedPeriodValue[1];
        writeValues[PulseWidthLowIndex] = convertedWidthValue[0];
        // The enable flag shares the width's high byte: OR with the enable mask sets it, and AND
        // with the disable mask clears it. For example, width 300 (0x012C) writes 0x2C at the low
        // index and 0x01 merged with the flag at the high index.
        writeValues[PulseWidthHighIndex] = featureEnabled ? (byte)(convertedWidthValue[1] | PwmEnableMask) : (byte)(convertedWidthValue[1] & PwmDisableMask);

        UnlockMemoryBank((ushort)PwmMemoryBank, node);
        WriteMemoryBank((ushort)PwmMemoryBank, (byte)PwmConfigAddress, writeValues, node);
        LockMemoryBank((ushort)PwmMemoryBank, node);
    }

    /// <summary>
    /// Executed from the comm layer as a response to our ReadMemoryBank request.
    /// </summary>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == LanralinMemoryBank && message.Addr == EnabledAddress)
        {
            _enabledValue = (message.Data[0] == EnabledState);
            return;
        }
        if (message.DC == LanralinMemoryBank && message.Addr == ValueAddress)
        {
            // Big-endian decode that matches WriteValue, so bytes 0x01, 0x2C give 300.
            int value = (message.Data[0] << 8) | message.Data[1];

            bool retrieveResult;
            // Reported as enabled only when the flag is set and the value differs from ValueOff.
            if (_enabledValue)
            {
                retrieveResult = (value != ValueOff);
            }
            else
            {
                retrieveResult = false;
            }

            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(retrieveResult);
        }
    }

    /// <summary>
    /// Executed from the comm layer as a response to our ReadMemoryBank request.
    /// </summary>
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] pwmPeriod = message.Data;

        // Reverses message.Data itself, not a copy, so the big-endian word reads correctly on
        // little-endian hosts.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(pwmPeriod);

        int pwmPeriodValue = BitConverter.ToUInt16(pwmPeriod, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(pwmPeriodValue);
    }

    /// <summary>
    /// Executed from the comm layer as a response to our ReadMemoryBank request.
    /// </summary>
    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] pwmConfig = message.Data;

        bool pwmEnabledValue;
        BitArray result;

        // The period and width are copied out of their fixed positions in the block into separate
        // little-endian words.
        byte[] pwmPeriod = new byte[WordLength];
        pwmPeriod[0] = pwmConfig[0];
        pwmPeriod[1] = pwmConfig[1];

        byte[] pwmWidth = new byte[WordLength];
        pwmWidth[0] = pwmConfig[PulseWidthLowIndex];
        pwmWidth[1] = pwmConfig[PulseWidthHighIndex];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriod);
            Array.Reverse(pwmWidth);
        }

        // The enable flag is taken as the highest bit of the BitArray built from the width bytes.
        result = new BitArray(pwmWidth);
        if (result[result.Length - 1] == true)
        {
            pwmEnabledValue = true;
        }
        else
        {
            pwmEnabledValue = false;
        }

        // Picks the width's high byte by host byte order and masks the flag off it, so the
        // reported width is the pulse width alone.
        int pwmWidthHigh = BitConverter.IsLittleEndian ? 1 : 0;
        pwmWidth[pwmWidthHigh] = (byte)(pwmWidth[pwmWidthHigh] & PwmDisableMask);

        // ToInt16 reads the period and width as signed 16-bit values.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriod, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmWidth, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabledValue);
    }
}
