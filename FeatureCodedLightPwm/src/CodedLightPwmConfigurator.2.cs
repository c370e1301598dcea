/*
 * Configures a PWM light node through three memory banks. It writes duty-cycle values, two ranges
 * of offset tables and two 16-bit configuration words, then reads each of them back through
 * callbacks that pass decoded values to OnValueRead, OnSecondaryValueRead or OnTertiaryValueRead.
 * Every write is wrapped in an unlock and a lock of its bank, and every 16-bit value is sent high
 * byte first. The written bytes are also appended to one of three per-bank byte lists, from which
 * an 8-bit CRC is computed and stored in that bank's status location. For each bank the order is:
 * reset the list, write the data, then write the CRC, because the CRC covers exactly the bytes
 * collected since the last reset, in write order.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class CodedLightPwmConfigurator : MemoryBankAccessBase
{
    /// <summary>
    /// The three CRC accumulators start empty, so a Write*Crc call made before any data write
    /// computes the CRC over an empty byte array.
    /// </summary>
    public CodedLightPwmConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        this._calculateConfigurationCrc = new List<byte>();
        this._calculateOffset10To50Crc = new List<byte>();
        this._calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Bank Get(24) holds duty cycles, configuration words and their CRC; banks Get(25) and Get(26)
    /// hold the two offset-table ranges. A new list is built on each call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>{(ushort)ProtocolConstants.Get(24), (ushort)ProtocolConstants.Get(25), (ushort)ProtocolConstants.Get(26)};
    }

    protected override void WriteDutyCycles(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
        // The bank stays unlocked for the whole loop and is locked once at the end, so all entries
        // go out in one unlock/lock cycle; an empty list still unlocks and locks the bank.
        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(24), node);
        foreach (DutyCycleEntry dutyCycle in dutyCycles)
        {
            byte[] value = BytesFromLong(dutyCycle.Value);
            // Slot address = Get(15) + (Percentage / Get(4) - Get(1)) * Get(12). Integer division
            // turns the percentage into a slot index, and Get(12), the length of one encoded
            // value, is the stride. A percentage that is not a multiple of Get(4) truncates into
            // the same slot as the multiple below it.
            var address = (byte)(ProtocolConstants.Get(15) + (dutyCycle.Percentage / ProtocolConstants.Get(4) - ProtocolConstants.Get(1)) * ProtocolConstants.Get(12));
            // Bytes join the configuration CRC in write order, so reordering dutyCycles changes
            // the stored CRC even when the bank contents end up the same.
            this._calculateConfigurationCrc.AddRange(value);
            this.WriteMemoryBank((ushort)ProtocolConstants.Get(24), address, value, node);
        }
        this.LockMemoryBank((ushort)ProtocolConstants.Get(24), node);
    }

    protected override void ReadDutyCycleConfiguration(NetworkNode node)
    {
        // Reads one block from the first duty-cycle address; OnReadMemoryBankLegacyPwm splits it
        // into entries.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(15), (byte)ProtocolConstants.Get(3), this.OnReadMemoryBankLegacyPwm, node);
    }

    protected override void WriteOffsetTables(List<OffsetEntry> offsets, NetworkNode node)
    {
        // The bank is chosen from the last entry only. If its Percentage is at most Get(2), every
        // entry goes to bank Get(25); otherwise every entry goes to bank Get(26). A caller should
        // therefore pass entries from one range per call. An empty list makes Last() throw
        // InvalidOperationException before any bank is unlocked.
        if (offsets.Last().Percentage <= (byte)ProtocolConstants.Get(2))
        {
            this.UnlockMemoryBank((ushort)ProtocolConstants.Get(25), node);
            foreach (OffsetEntry offset in offsets)
            {
                // Each percentage owns a block of Get(2) bytes counted from Get(15). The five
                // tables sit at offsets 0, Get(4), Get(3), Get(5) and Get(6) inside that block,
                // the same offsets OnReadMemoryBankLegacyPwmOffsetDecode uses when reading back.
                var address = (byte)(ProtocolConstants.Get(15) + (offset.Percentage / ProtocolConstants.Get(4) - ProtocolConstants.Get(1)) * ProtocolConstants.Get(2));
                // This calls the local short[] overload (data first, bank third). It range-checks
                // and encodes the table and adds its bytes to that bank's CRC list before the
                // byte-array write.
                this.WriteMemoryBank(offset.OffsetTable1, address, (ushort)ProtocolConstants.Get(25), node);
                this.WriteMemoryBank(offset.OffsetTable2, (byte)(address + ProtocolConstants.Get(4)), (ushort)ProtocolConstants.Get(25), node);
                this.WriteMemoryBank(offset.OffsetTable3, (byte)(address + ProtocolConstants.Get(3)), (ushort)ProtocolConstants.Get(25), node);
                this.WriteMemoryBank(offset.OffsetTable4, (byte)(address + ProtocolConstants.Get(5)), (ushort)ProtocolConstants.Get(25), node);
                this.WriteMemoryBank(offset.OffsetTable5, (byte)(address + ProtocolConstants.Get(6)), (ushort)ProtocolConstants.Get(25), node);
            }
            this.LockMemoryBank((ushort)ProtocolConstants.Get(25), node);
            // Returning here keeps the second-range branch from also writing the same list.
            return;
        }

        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(26), node);
        foreach (OffsetEntry offset in offsets)
        {
            // Same block layout as the first range, but the slot index subtracts Get(17) instead
            // of Get(1), giving indices relative to bank Get(26).
            var address = (byte)(ProtocolConstants.Get(15) + (offset.Percentage / ProtocolConstants.Get(4) - ProtocolConstants.Get(17)) * ProtocolConstants.Get(2));
            this.WriteMemoryBank(offset.OffsetTable1, address, (ushort)ProtocolConstants.Get(26), node);
            this.WriteMemoryBank(offset.OffsetTable2, (byte)(address + ProtocolConstants.Get(4)), (ushort)ProtocolConstants.Get(26), node);
            this.WriteMemoryBank(offset.OffsetTable3, (byte)(address + ProtocolConstants.Get(3)), (ushort)ProtocolConstants.Get(26), node);
            this.WriteMemoryBank(offset.OffsetTable4, (byte)(address + ProtocolConstants.Get(5)), (ushort)ProtocolConstants.Get(26), node);
            this.WriteMemoryBank(offset.OffsetTable5, (byte)(address + ProtocolConstants.Get(6)), (ushort)ProtocolConstants.Get(26), node);
        }
        this.LockMemoryBank((ushort)ProtocolConstants.Get(26), node);
    }

    protected override void ReadOffsets10To50Percent(NetworkNode node, int percent)
    {
        // One read of Get(2) bytes fetches all five tables of a percentage, matching the block
        // size and address formula used by WriteOffsetTables.
        var length = (byte)ProtocolConstants.Get(2);
        var address = (byte)(ProtocolConstants.Get(15) + (percent / ProtocolConstants.Get(4) - ProtocolConstants.Get(1)) * length);
        var memoryBank = (ushort)ProtocolConstants.Get(25);
        // Only the five listed percentages issue a read, each with its own callback so the decoded
        // entry can be tagged with its percentage. Any other value computes an address but sends
        // nothing, and no callback fires.
        if (percent == ProtocolConstants.Get(4))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset, node);
        }
        else if (percent == ProtocolConstants.Get(3))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset20Percent, node);
        }
        else if (percent == ProtocolConstants.Get(5))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset30Percent, node);
        }
        else if (percent == ProtocolConstants.Get(6))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset40Percent, node);
        }
        else if (percent == ProtocolConstants.Get(2))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset50Percent, node);
        }
    }

    protected override void ReadOffsets60To100Percent(NetworkNode node, int percent)
    {
        var length = (byte)ProtocolConstants.Get(2);
        // Address formula and block size match the upper-range branch of WriteOffsetTables.
        var address = (byte)(ProtocolConstants.Get(15) + (percent / ProtocolConstants.Get(4) - ProtocolConstants.Get(17)) * length);
        var memoryBank = (ushort)ProtocolConstants.Get(26);
        // Same dispatch as ReadOffsets10To50Percent, for the five upper-range percentages read
        // from bank Get(26).
        if (percent == ProtocolConstants.Get(8))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset60Percent, node);
        }
        else if (percent == ProtocolConstants.Get(7))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset70Percent, node);
        }
        else if (percent == ProtocolConstants.Get(9))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset80Percent, node);
        }
        else if (percent == ProtocolConstants.Get(10))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset90Percent, node);
        }
        else if (percent == ProtocolConstants.Get(11))
        {
            this.ReadMemoryBank(memoryBank, address, length, this.OnReadMemoryBankLegacyPwmOffset100Percent, node);
        }
    }

    protected override void ApplyConfigurationWordToAddress27(ushort data, NetworkNode node)
    {
        // The word is split high byte first, and its bytes also feed the configuration CRC, so to
        // be covered this must run after ResetConfigurationCrc and before WriteConfigurationCrc.
        byte[] readData = BytesFromLong(data);
        this._calculateConfigurationCrc.AddRange(readData);
        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(24), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(27), readData, node);
        this.LockMemoryBank((ushort)ProtocolConstants.Get(24), node);
    }

    protected override void ReadConfigurationWord(NetworkNode node)
    {
        // The result comes back through OnReadConfigurationWord, which reports it via
        // OnSecondaryValueRead rather than OnValueRead.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(27), (byte)ProtocolConstants.Get(12), this.OnReadConfigurationWord, node);
    }

    protected override void ApplyConfigurationWordToAddress28(ushort data, NetworkNode node)
    {
        // Both configuration words share one CRC list with the duty cycles, so the order in which
        // the three kinds of write happen changes the CRC value.
        byte[] readData = BytesFromLong(data);
        this._calculateConfigurationCrc.AddRange(readData);
        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(24), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(28), readData, node);
        this.LockMemoryBank((ushort)ProtocolConstants.Get(24), node);
    }

    protected override void ReadConfigurationWordAddress28(NetworkNode node)
    {
        // Decoded by OnReadConfigurationWordAddress28, which reports through OnValueRead.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(28), (byte)ProtocolConstants.Get(12), this.OnReadConfigurationWordAddress28, node);
    }

    protected override void ReadStatusByte(NetworkNode node)
    {
        // Reads the single byte at Get(29), the same location where WriteConfigurationCrc stores
        // the CRC.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(29), (byte)ProtocolConstants.Get(1), this.OnReadStatusByte, node);
    }

    protected override void ResetConfigurationCrc()
    {
        // The list is replaced rather than cleared; call this before the duty-cycle and
        // configuration-word writes so the CRC covers only that pass.
        this._calculateConfigurationCrc = new List<byte>();
    }

    protected override void WriteConfigurationCrc(NetworkNode node)
    {
        // The CRC is taken over the collected data bytes alone; no bank number or address is
        // included.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(this._calculateConfigurationCrc.ToArray());

        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(24), node);
        // Stored as one byte at Get(29), so ReadStatusByte later returns this value.
        this.WriteMemoryBank((ushort)ProtocolConstants.Get(24), (byte)ProtocolConstants.Get(29), new byte[] { crc }, node);
        this.LockMemoryBank((ushort)ProtocolConstants.Get(24), node);
    }

    protected override void ReadBank25StatusByte(NetworkNode node)
    {
        // Reads the byte where WriteOffset10To50Crc stores its CRC and reports it via
        // OnSecondaryValueRead.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(25), (byte)ProtocolConstants.Get(30), (byte)ProtocolConstants.Get(1), this.OnReadBank25StatusByte, node);
    }

    protected override void ResetOffset10To50Crc()
    {
        // Only the short[] write path appends to this list, and only for bank Get(25).
        this._calculateOffset10To50Crc = new List<byte>();
    }

    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        // Covers every offset-table byte written to bank Get(25) since the last reset; stored at
        // Get(30).
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(this._calculateOffset10To50Crc.ToArray());

        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(25), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.Get(25), (byte)ProtocolConstants.Get(30), new byte[] { crc }, node);
        this.LockMemoryBank((ushort)ProtocolConstants.Get(25), node);
    }

    protected override void ReadBank26StatusByte(NetworkNode node)
    {
        // Same location as in bank Get(25), but reported via OnTertiaryValueRead so the three
        // status reads stay apart.
        this.ReadMemoryBank((ushort)ProtocolConstants.Get(26), (byte)ProtocolConstants.Get(30), (byte)ProtocolConstants.Get(1), this.OnReadBank26StatusByte, node);
    }

    protected override void ResetOffset60To100Crc()
    {
        // Only bank Get(26) table writes append to this list.
        this._calculateOffset60To100Crc = new List<byte>();
    }

    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        // Covers every offset-table byte written to bank Get(26) since the last reset; stored at
        // Get(30).
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(this._calculateOffset60To100Crc.ToArray());

        this.UnlockMemoryBank((ushort)ProtocolConstants.Get(26), node);
        this.WriteMemoryBank((ushort)ProtocolConstants.Get(26), (byte)ProtocolConstants.Get(30), new byte[] { crc }, node);
        this.LockMemoryBank((ushort)ProtocolConstants.Get(26), node);
    }

    /// <summary>
    /// Despite its name, it takes a ushort. It returns a Get(12)-length array with the high byte
    /// (shift by Get(19), mask Get(31)) at Get(0) and the low byte at Get(1). The read callbacks
    /// undo this with (Data[i] &lt;&lt; Get(19)) + Data[i + Get(1)].
    /// </summary>
    private static byte[] BytesFromLong(ushort data)
    {
        var value = new byte[ProtocolConstants.Get(12)];
        value[ProtocolConstants.Get(0)] = (byte)(data >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(1)] = (byte)(data & ProtocolConstants.Get(31));
        return value;
    }

    /// <summary>
    ///     Write an offset table as 16-bit big-endian values into the memory bank
    ///     and add the written bytes to the CRC of the matching offset range.
    /// </summary>
    /// <param name="data"> Offset table values. </param>
    /// <param name="address"> Memory address. </param>
    /// <param name="memoryBank"> Memory bank. </param>
    /// <param name="node"> Node device. </param>
    private void WriteMemoryBank(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // Every value is checked against Get(33)..Get(32) before encoding. One out-of-range value
        // throws ArgumentException, and then nothing of this table is written or added to a CRC.
        if (data.Any(q => q > ProtocolConstants.Get(32) || q < ProtocolConstants.Get(33)))
        {
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageCatalog.Get(12823), MessageCatalog.Get(12828)));
        }

        // Five entries of data are encoded, each split into a high byte (shift by Get(19), mask
        // Get(31)) and a low byte at the buffer positions named below; DecodeOffsetValues reads
        // them back as pairs.
        var value = new byte[ProtocolConstants.Get(4)];
        value[ProtocolConstants.Get(0)] = (byte)(data[ProtocolConstants.Get(0)] >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(1)] = (byte)(data[ProtocolConstants.Get(0)] & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(12)] = (byte)(data[ProtocolConstants.Get(1)] >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(14)] = (byte)(data[ProtocolConstants.Get(1)] & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(15)] = (byte)(data[ProtocolConstants.Get(12)] >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(13)] = (byte)(data[ProtocolConstants.Get(12)] & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(17)] = (byte)(data[ProtocolConstants.Get(14)] >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(18)] = (byte)(data[ProtocolConstants.Get(14)] & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(19)] = (byte)(data[ProtocolConstants.Get(15)] >> ProtocolConstants.Get(19) & ProtocolConstants.Get(31));
        value[ProtocolConstants.Get(20)] = (byte)(data[ProtocolConstants.Get(15)] & ProtocolConstants.Get(31));

        // The CRC list is chosen by bank; a bank other than Get(25) or Get(26) is written without
        // joining any CRC.
        if (memoryBank == ProtocolConstants.Get(25))
        {
            this._calculateOffset10To50Crc.AddRange(value);
        }

        if (memoryBank == ProtocolConstants.Get(26))
        {
            this._calculateOffset60To100Crc.AddRange(value);
        }

        // Calls the byte-array overload, whose order is bank then address, the reverse of this
        // method's parameters.
        this.WriteMemoryBank(memoryBank, address, value, node);
    }

    /// <summary>
    ///     Decode duty cycles
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwm(CommunicationMessage message)
    {
        // Decodes count = Get(4) values, each two bytes high first, stepping Get(12) bytes per
        // value.
        int index = ProtocolConstants.Get(0);
        int count = ProtocolConstants.Get(4);
        var dutyCycles = new List<DutyCycleEntry>();
        for (int cy = ProtocolConstants.Get(0); cy < count; cy += ProtocolConstants.Get(1))
        {
            var value = (ushort)((message.Data[index] << ProtocolConstants.Get(19)) + message.Data[ProtocolConstants.Get(1) + index]);
            // The percentage is rebuilt from the loop counter as cy * Get(4) + Get(4): the first
            // value gets Get(4), and each following one gets Get(4) more.
            dutyCycles.Add(new DutyCycleEntry((byte)(cy * ProtocolConstants.Get(4) + ProtocolConstants.Get(4))) { Value = value });
            index += ProtocolConstants.Get(12);
        }

        // All decoded entries are delivered in a single OnValueRead call.
        this.OnValueRead(dutyCycles);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset(CommunicationMessage message)
    {
        // Tags the decoded tables with this callback's percentage and reports them under the
        // matching CodedLightPwm key. The other nine percentage callbacks follow the same pattern.
        var offsetPercentage10 = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(4));
        this.OnValueRead(CodedLightPwm.PwmOffsets10Percent, offsetPercentage10);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset20Percent(CommunicationMessage message)
    {
        // Each callback differs only in the percentage constant and the key, so both must agree
        // with the branch that selected it.
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(3));
        this.OnValueRead(CodedLightPwm.PwmOffsets20Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset30Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(5));
        this.OnValueRead(CodedLightPwm.PwmOffsets30Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset40Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(6));
        this.OnValueRead(CodedLightPwm.PwmOffsets40Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset50Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(2));
        this.OnValueRead(CodedLightPwm.PwmOffsets50Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset60Percent(CommunicationMessage message)
    {
        // First of the upper-range callbacks, chosen by ReadOffsets60To100Percent for bank
        // Get(26).
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(8));
        this.OnValueRead(CodedLightPwm.PwmOffsets60Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset70Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(7));
        this.OnValueRead(CodedLightPwm.PwmOffsets70Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset80Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(9));
        this.OnValueRead(CodedLightPwm.PwmOffsets80Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset90Percent(CommunicationMessage message)
    {
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(10));
        this.OnValueRead(CodedLightPwm.PwmOffsets90Percent, offsetPercentage);
    }

    /// <summary>
    ///     Read Offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    private void OnReadMemoryBankLegacyPwmOffset100Percent(CommunicationMessage message)
    {
        // Adding a percentage means a new callback here plus a branch in the matching Read method.
        var offsetPercentage = this.OnReadMemoryBankLegacyPwmOffsetDecode(message, ProtocolConstants.Get(11));
        this.OnValueRead(CodedLightPwm.PwmOffsets100Percent, offsetPercentage);
    }

    /// <summary>
    ///     Decode offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    /// <param name="percent"> Percentage of the offset entry. </param>
    private OffsetEntry OnReadMemoryBankLegacyPwmOffsetDecode(CommunicationMessage message, int percent)
    {
        // Table starts are relative to the first byte of the reply, because the read began at the
        // percentage block's address.
        int offset = ProtocolConstants.Get(0);
        short[] offsetTable1 = this.DecodeOffsetValues(message, offset);
        short[] offsetTable2 = this.DecodeOffsetValues(message, offset + ProtocolConstants.Get(4));
        short[] offsetTable3 = this.DecodeOffsetValues(message, offset + ProtocolConstants.Get(3));
        short[] offsetTable4 = this.DecodeOffsetValues(message, offset + ProtocolConstants.Get(5));
        short[] offsetTable5 = this.DecodeOffsetValues(message, offset + ProtocolConstants.Get(6));

        // The percentage is stored as a byte, so values above 255 would wrap.
        return new OffsetEntry((byte)percent)
        {
            OffsetTable1 = offsetTable1,
            OffsetTable2 = offsetTable2,
            OffsetTable3 = offsetTable3,
            OffsetTable4 = offsetTable4,
            OffsetTable5 = offsetTable5
        };
    }

    /// <summary>
    ///     Decode offset
    /// </summary>
    /// <param name="message"> Communication Message. </param>
    /// <param name="index"> Start index of the Read Message. </param>
    private short[] DecodeOffsetValues(CommunicationMessage message, int index)
    {
        // Each table decodes Get(13) values, two bytes each, high byte first, starting at index.
        var offsetPercentages = new short[ProtocolConstants.Get(13)];
        var itemIndex = ProtocolConstants.Get(0);
        var index1 = index;

        while (itemIndex < ProtocolConstants.Get(13))
        {
            // Building an int and casting to short gives a negative value when the high byte's top
            // bit is set (default unchecked context), matching the signed tables the encoder
            // writes.
            offsetPercentages[itemIndex] = (short)((message.Data[index1] << ProtocolConstants.Get(19)) + message.Data[index1 + ProtocolConstants.Get(1)]);
            index1 += ProtocolConstants.Get(12);
            itemIndex += ProtocolConstants.Get(1);
        }

        return offsetPercentages;
    }

    private void OnReadConfigurationWordAddress28(CommunicationMessage message)
    {
        // Same high-byte-first reassembly as the inverse of BytesFromLong; reported via
        // OnValueRead.
        var data = (ushort)((message.Data[ProtocolConstants.Get(0)] << ProtocolConstants.Get(19)) + message.Data[ProtocolConstants.Get(1)]);
        this.OnValueRead(data);
    }

    private void OnReadConfigurationWord(CommunicationMessage message)
    {
        var data = (ushort)((message.Data[ProtocolConstants.Get(0)] << ProtocolConstants.Get(19)) + message.Data[ProtocolConstants.Get(1)]);
        // Reported via OnSecondaryValueRead, so the words at Get(27) and Get(28) arrive on
        // different channels.
        this.OnSecondaryValueRead(data);
    }

    private void OnReadStatusByte(CommunicationMessage message)
    {
        // Only the first byte of the reply is used.
        this.OnValueRead(message.Data[ProtocolConstants.Get(0)]);
    }

    private void OnReadBank25StatusByte(CommunicationMessage message)
    {
        // The bank Get(25) CRC byte arrives on the secondary channel.
        this.OnSecondaryValueRead(message.Data[ProtocolConstants.Get(0)]);
    }

    private void OnReadBank26StatusByte(CommunicationMessage message)
    {
        // The bank Get(26) CRC byte arrives on the tertiary channel.
        this.OnTertiaryValueRead(message.Data[ProtocolConstants.Get(0)]);
    }
}
