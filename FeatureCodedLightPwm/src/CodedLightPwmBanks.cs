/*
 * Maps coded-light PWM settings onto three memory banks of a network node: a main bank holding ten
 * duty-cycle currents, configuration values and a CRC byte, and two offset banks holding 50-byte
 * offset sets for 10–50% and 60–100%. Writes encode values as big-endian byte pairs, sit between
 * UnlockMemoryBank and LockMemoryBank, and append the written bytes to one of three CRC lists. The
 * matching Reset...Crc call should come before a series of writes and Write...Crc after it,
 * because that call computes an 8-bit CRC over everything appended since the reset and stores it
 * in the bank. Reads call ReadMemoryBank with a callback that decodes message.Data from the start
 * of the read and passes the values to base-class update methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class CodedLightPwmBanks : CodedLightPwmFeatureVirtual
{
    /// <summary>
    /// Start address of the duty-cycle table in the main bank, and also of the first 50-byte offset
    /// set in each offset bank.
    /// </summary>
    private const byte DutyCyclesOffset = 4;
    /// <summary>
    /// Ten duty cycles of two bytes each; ReadDutyCycleHeader fetches this many bytes starting at
    /// DutyCyclesOffset.
    /// </summary>
    private const byte DutyCyclesDataSize = 20;
    private const int DutyCyclesCount = 10;
    private const int DutyCyclesStep = 10;
    private const int DutyCyclesIndexOffsetCorrection = 1;
    /// <summary>
    /// Subtracted from percent/10 so that 60% maps to set 0 of the 60–100 bank, e.g. 80 gives 8 - 6
    /// = 2 and address 4 + 2 * 50 = 104.
    /// </summary>
    private const int AddressCalculationOffset0to50To60to100Correction = 6;
    private const int DutyCyclesStepForAddressCalculation = 2;
    private const int DutyCyclesVersion2DataSetSize = 2;
    /// <summary>
    /// One offset set spans five 10-byte groups (Offset0 to Offset40), so consecutive percent steps
    /// are 50 bytes apart.
    /// </summary>
    private const byte OffsetsSetSize = 50;
    private const int OffsetValuesCount = 5;
    private const int OffsetDataSetSize = 10;
    private const int Offset10Offset = 10;
    private const int Offset20Offset = 20;
    private const int Offset30Offset = 30;
    private const int Offset40Offset = 40;

    /// <summary>
    /// The three bank registers this class reads and writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> {(ushort) MainMemoryBankRegister, (ushort) Offset10To50MemoryBankRegister, (ushort) Offset60To100MemoryBankRegister}; }

    /// <summary>
    /// Writes each entry's current as a big-endian pair at 4 + (percent/10 - 1) * 2, so 10% lands
    /// at 4 and 100% at 22. Integer division means 15% maps to the same slot as 10%. Bytes are
    /// appended to the configuration CRC in list order, so the CRC stored later depends on that
    /// order.
    /// </summary>
    protected override void OnMemoryBankProgramDutyCycles(List<InputDutyCycle> dutyCycles, NetworkNode node)
    {
        UnlockMemoryBank((ushort) MainMemoryBankRegister, node);
        foreach (var t in dutyCycles)
        {
            var data = WriteCoded((ushort) t.LedCurrentValueInMilliAmpere);
            var address = (byte) (DutyCyclesOffset + ((t.DutyCyclePercent / DutyCyclesStep) - DutyCyclesIndexOffsetCorrection) * DutyCyclesStepForAddressCalculation);
            _calculateConfigurationCrc.AddRange(data);
            WriteMemoryBank((ushort) MainMemoryBankRegister, address, data, node);
        }

        LockMemoryBank((ushort) MainMemoryBankRegister, node);
    }

    /// <summary>
    /// Reads the whole ten-entry table in one request; ProcessMemoryBankGetDutyCycles decodes it.
    /// </summary>
    protected override void ReadDutyCycleHeader(NetworkNode node) { ReadMemoryBank((ushort) MainMemoryBankRegister, DutyCyclesOffset, DutyCyclesDataSize, ProcessMemoryBankGetDutyCycles, node); }

    /// <summary>
    /// Picks the bank from the last entry only: if its percent is 50 or less, every entry goes to
    /// the 10–50 bank, otherwise every entry goes to the 60–100 bank. An empty list makes Last()
    /// throw InvalidOperationException before any bank is unlocked.
    /// </summary>
    protected override void WriteOffsetTables(List<PwmOffsets10To50> offsets, NetworkNode node)
    {
        const byte lastPercentOfFirstBank = 50;

        if (offsets.Last().Percent <= lastPercentOfFirstBank)
        {
            UnlockMemoryBank((ushort) Offset10To50MemoryBankRegister, node);
            foreach (var offset in offsets)
            {
                // 10% gives 4, 30% gives 4 + 2 * 50 = 104, 50% gives 204; the following four
                // arrays go 10, 20, 30 and 40 bytes further on.
                var address = (byte) (DutyCyclesOffset + ((offset.Percent / DutyCyclesStep) - DutyCyclesIndexOffsetCorrection) * OffsetsSetSize);
                WriteCoded(offset.Offset0, address, (ushort) Offset10To50MemoryBankRegister, node);
                WriteCoded(offset.Offset10, (byte) (address + Offset10Offset), (ushort) Offset10To50MemoryBankRegister, node);
                WriteCoded(offset.Offset20, (byte) (address + Offset20Offset), (ushort) Offset10To50MemoryBankRegister, node);
                WriteCoded(offset.Offset30, (byte) (address + Offset30Offset), (ushort) Offset10To50MemoryBankRegister, node);
                WriteCoded(offset.Offset40, (byte) (address + Offset40Offset), (ushort) Offset10To50MemoryBankRegister, node);
            }

            LockMemoryBank((ushort) Offset10To50MemoryBankRegister, node);
        }
        else
        {
            UnlockMemoryBank((ushort) Offset60To100MemoryBankRegister, node);
            foreach (var offset in offsets)
            {
                // Same layout shifted by six steps: 60% gives 4, 100% gives 204.
                var address = (byte) (DutyCyclesOffset + ((offset.Percent / DutyCyclesStep) - AddressCalculationOffset0to50To60to100Correction) * OffsetsSetSize);

                WriteCoded(offset.Offset0, address, (ushort) Offset60To100MemoryBankRegister, node);
                WriteCoded(offset.Offset10, (byte) (address + Offset10Offset), (ushort) Offset60To100MemoryBankRegister, node);
                WriteCoded(offset.Offset20, (byte) (address + Offset20Offset), (ushort) Offset60To100MemoryBankRegister, node);
                WriteCoded(offset.Offset30, (byte) (address + Offset30Offset), (ushort) Offset60To100MemoryBankRegister, node);
                WriteCoded(offset.Offset40, (byte) (address + Offset40Offset), (ushort) Offset60To100MemoryBankRegister, node);
            }

            LockMemoryBank((ushort) Offset60To100MemoryBankRegister, node);
        }
    }

    /// <summary>
    /// Reads one 50-byte offset set. A percent other than 10, 20, 30, 40 or 50 matches no case, and
    /// nothing is read. Each case picks a callback fixed to its percent, because the callback
    /// receives only the message.
    /// </summary>
    protected override void ReadPwmOffsetsBank25(NetworkNode node, int percent)
    {
        var address = (byte) (DutyCyclesOffset + ((percent / DutyCyclesStep) - DutyCyclesIndexOffsetCorrection) * OffsetsSetSize);
        switch (percent)
        {
            case 10:
                ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets10Percent, node);
                break;
            case 20:
                ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets20Percent, node);
                break;
            case 30:
                ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets30Percent, node);
                break;
            case 40:
                ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets40Percent, node);
                break;
            case 50:
                ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets50Percent, node);
                break;
        }
    }

    /// <summary>
    /// Mirror of ReadPwmOffsetsBank25 for 60–100% on the other bank; any other percent reads
    /// nothing.
    /// </summary>
    protected override void ReadPwmOffsetsBank26(NetworkNode node, int percent)
    {
        var address = (byte) (DutyCyclesOffset + ((percent / DutyCyclesStep) - AddressCalculationOffset0to50To60to100Correction) * OffsetsSetSize);
        switch (percent)
        {
            case 60:
                ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets60Percent, node);
                break;
            case 70:
                ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets70Percent, node);
                break;
            case 80:
                ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets80Percent, node);
                break;
            case 90:
                ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets90Percent, node);
                break;
            case 100:
                ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, address, OffsetsSetSize, ProcessMemoryBankGetPwmOffsets100Percent, node);
                break;
        }
    }

    /// <summary>
    /// Encodes the value big-endian and appends it to the configuration CRC before writing it to
    /// the main bank at the address ReadConfigurationRegister reads back.
    /// </summary>
    protected override void ProcessDutyCycleCommand(ushort data, NetworkNode node)
    {
        var value = WriteCoded(data);
        _calculateConfigurationCrc.AddRange(value);
        UnlockMemoryBank((ushort) MainMemoryBankRegister, node);
        WriteMemoryBank((ushort) MainMemoryBankRegister, 0b00011011, value, node);
        LockMemoryBank((ushort) MainMemoryBankRegister, node);
    }

    /// <summary>
    /// Reads two bytes, one big-endian word.
    /// </summary>
    protected override void ReadConfigurationRegister(NetworkNode node) { ReadMemoryBank((ushort) MainMemoryBankRegister, 0b00011011, DutyCyclesVersion2DataSetSize, ProcessMemoryBankGetConfigurationRegister, node); }

    /// <summary>
    /// Same sequence as ProcessDutyCycleCommand, but at the address ReadConfigurationWord reads
    /// back.
    /// </summary>
    protected override void ProcessConfigurationCommand(ushort data, NetworkNode node)
    {
        var value = WriteCoded(data);
        _calculateConfigurationCrc.AddRange(value);
        UnlockMemoryBank((ushort) MainMemoryBankRegister, node);
        WriteMemoryBank((ushort) MainMemoryBankRegister, 0b00011100, value, node);
        LockMemoryBank((ushort) MainMemoryBankRegister, node);
    }

    protected override void ReadConfigurationWord(NetworkNode node) { ReadMemoryBank((ushort) MainMemoryBankRegister, 0b00011100, DutyCyclesVersion2DataSetSize, ProcessMemoryBankGetConfigurationWord, node); }

    /// <summary>
    /// Reads the single byte at the address where WriteConfigurationCrc stores its CRC.
    /// </summary>
    protected override void ReadConfigurationByte(NetworkNode node) { ReadMemoryBank((ushort) MainMemoryBankRegister, 0b00011101, 1, ProcessMemoryBankGetConfigurationByte, node); }

    /// <summary>
    /// Starts a new configuration CRC accumulation. Call it before the writes it should cover,
    /// since each of those writes appends to this list.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// Computes the 8-bit CRC over all bytes appended since the last reset, in append order, and
    /// stores it as one byte in the main bank.
    /// </summary>
    protected override void WriteConfigurationCrc(NetworkNode node)
    {
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
        UnlockMemoryBank((ushort) MainMemoryBankRegister, node);
        WriteMemoryBank((ushort) MainMemoryBankRegister, 0b00011101, new[] {crc}, node);
        LockMemoryBank((ushort) MainMemoryBankRegister, node);
    }

    /// <summary>
    /// Reads the one-byte slot that WriteOffset10To50Crc writes.
    /// </summary>
    protected override void ReadOffsetTableBank25(NetworkNode node) { ReadMemoryBank((ushort) Offset10To50MemoryBankRegister, 0b00011110, 1, ProcessMemoryBankGetOffsetTableBank25, node); }

    /// <summary>
    /// Starts a new accumulation for the 10–50 bank; WriteCoded appends to it.
    /// </summary>
    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Stores the CRC over the bytes WriteCoded appended for the 10–50 bank since the last reset.
    /// </summary>
    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        UnlockMemoryBank((ushort) Offset10To50MemoryBankRegister, node);
        WriteMemoryBank((ushort) Offset10To50MemoryBankRegister, 0b00011110, new[] {crc}, node);
        LockMemoryBank((ushort) Offset10To50MemoryBankRegister, node);
    }

    /// <summary>
    /// Reads the one-byte slot that WriteOffset60To100Crc writes.
    /// </summary>
    protected override void ReadOffsetTableBank26(NetworkNode node) { ReadMemoryBank((ushort) Offset60To100MemoryBankRegister, 0b00011110, 1, ProcessMemoryBankGetOffsetTableBank26, node); }

    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Same as WriteOffset10To50Crc, but over the 60–100 list and into that bank.
    /// </summary>
    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        UnlockMemoryBank((ushort) Offset60To100MemoryBankRegister, node);
        WriteMemoryBank((ushort) Offset60To100MemoryBankRegister, 0b00011110, new[] {crc}, node);
        LockMemoryBank((ushort) Offset60To100MemoryBankRegister, node);
    }

    /// <summary>
    /// Splits a value into high byte then low byte, e.g. 350 (0x015E) becomes {0x01, 0x5E}; the
    /// decoders rebuild it with (Data[i] &lt;&lt; 8) + Data[i + 1].
    /// </summary>
    private static byte[] WriteCoded(ushort data)
    {
        var memoryValue = new byte[DutyCyclesVersion2DataSetSize];
        memoryValue[0] = (byte) ((data >> 8) & 0xFF);
        memoryValue[1] = (byte) (data & 0xFF);
        return memoryValue;
    }

    /// <summary>
    /// Rejects the whole array if any value lies outside 0..511, before anything is written or
    /// added to a CRC. Only the first five elements are encoded, as five big-endian pairs in 10
    /// bytes. An array shorter than five throws IndexOutOfRangeException after the range check has
    /// passed.
    /// </summary>
    private void WriteCoded(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        if (data.Any(value => (value < 0) || (value > 511))) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Offset0KeyWord, Offset60KeyWord)); }

        var memoryValue = new byte[OffsetDataSetSize];

        memoryValue[0] = (byte) ((data[0] >> 8) & 0xFF);
        memoryValue[1] = (byte) (data[0] & 0xFF);
        memoryValue[2] = (byte) ((data[1] >> 8) & 0xFF);
        memoryValue[3] = (byte) (data[1] & 0xFF);
        memoryValue[4] = (byte) ((data[2] >> 8) & 0xFF);
        memoryValue[5] = (byte) (data[2] & 0xFF);
        memoryValue[6] = (byte) ((data[3] >> 8) & 0xFF);
        memoryValue[7] = (byte) (data[3] & 0xFF);
        memoryValue[8] = (byte) ((data[4] >> 8) & 0xFF);
        memoryValue[9] = (byte) (data[4] & 0xFF);

        // The bytes go to the CRC list of the bank being written; any other bank is still written
        // but adds to no CRC.
        if (memoryBank == (ushort) Offset10To50MemoryBankRegister) { _calculateOffset10To50Crc.AddRange(memoryValue); }
        else if (memoryBank == (ushort) Offset60To100MemoryBankRegister) { _calculateOffset60To100Crc.AddRange(memoryValue); }

        WriteMemoryBank(memoryBank, address, memoryValue, node);
    }

    private void ProcessMemoryBankGetDutyCycles(CommunicationMessage message)
    {
        // message.Data begins at DutyCyclesOffset, so byte 0 is the 10% entry; loop index i yields
        // percent i * 10 + 10, giving 10 through 100.
        var offset = 0;
        var dutyCycles = new List<InputDutyCycle>();
        for (var dutyCyclePercent = 0; dutyCyclePercent < DutyCyclesCount; dutyCyclePercent++)
        {
            // Big-endian, matching WriteCoded(ushort).
            var ledCurrentValueMilliAmpere = (ushort) ((message.Data[offset] << 8) + message.Data[1 + offset]);
            dutyCycles.Add(new InputDutyCycle((byte) ((dutyCyclePercent * DutyCyclesStep) + DutyCyclesStep)) {LedCurrentValueInMilliAmpere = ledCurrentValueMilliAmpere});
            offset += DutyCyclesVersion2DataSetSize;
        }

        UpdateCurrentSettings(dutyCycles);
    }

    /// <summary>
    /// Each of these callbacks parses a 50-byte set with its fixed percent and stores it under the
    /// matching feature-set key.
    /// </summary>
    private void ProcessMemoryBankGetPwmOffsets10Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 10);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets10Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets20Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 20);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets20Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets30Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 30);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets30Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets40Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 40);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets40Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets50Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 50);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets50Percent, offsets);
    }

    /// <summary>
    /// The 60–100 callbacks use the same layout and the PwmOffsets10To50 type as the 10–50 ones,
    /// and differ only in percent and key.
    /// </summary>
    private void ProcessMemoryBankGetPwmOffsets60Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 60);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets60Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets70Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 70);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets70Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets80Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 80);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets80Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets90Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 90);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets90Percent, offsets);
    }

    private void ProcessMemoryBankGetPwmOffsets100Percent(CommunicationMessage message)
    {
        var offsets = ParsePwmOffsets(message, 100);
        UpdatePwmOffsetsFeatureSet(CodedLightPwm.PwmOffsets100Percent, offsets);
    }

    /// <summary>
    /// Builds the five arrays from consecutive 10-byte groups at 0, 10, 20, 30 and 40, counted from
    /// the start of the read, which is the layout WriteOffsetTables writes.
    /// </summary>
    private PwmOffsets10To50 ParsePwmOffsets(CommunicationMessage message, int percent)
    {
        const int offsetCodedAddress = 0;

        return new PwmOffsets10To50((byte) percent)
        {
            Offset0 = ParseAndShift(message, offsetCodedAddress),
            Offset10 = ParseAndShift(message, offsetCodedAddress + Offset10Offset),
            Offset20 = ParseAndShift(message, offsetCodedAddress + Offset20Offset),
            Offset30 = ParseAndShift(message, offsetCodedAddress + Offset30Offset),
            Offset40 = ParseAndShift(message, offsetCodedAddress + Offset40Offset)
        };
    }

    /// <summary>
    /// Reads five big-endian words starting at index, advancing two bytes each time. The cast to
    /// short turns a high byte of 0x80 or more into a negative value, e.g. 0xFF 0xFE gives -2.
    /// </summary>
    private short[] ParseAndShift(CommunicationMessage message, int index)
    {
        var data = new short[OffsetValuesCount];
        for (var i = 0; i < OffsetValuesCount; i++)
        {
            data[i] = (short) ((message.Data[index] << 8) + message.Data[index + 1]);
            index += DutyCyclesVersion2DataSetSize;
        }

        return data;
    }

    /// <summary>
    /// Both two-byte configuration values are decoded big-endian, matching WriteCoded(ushort).
    /// </summary>
    private void ProcessMemoryBankGetConfigurationWord(CommunicationMessage message)
    {
        var value = (ushort) ((message.Data[0] << 8) + message.Data[1]);
        UpdateConfigurationWord(value);
    }

    private void ProcessMemoryBankGetConfigurationRegister(CommunicationMessage message)
    {
        var value = (ushort) ((message.Data[0] << 8) + message.Data[1]);
        UpdateConfigurationRegister(value);
    }

    /// <summary>
    /// Single-byte reads pass Data[0] on unchanged.
    /// </summary>
    private void ProcessMemoryBankGetConfigurationByte(CommunicationMessage message)
    {
        UpdateConfigurationByte(message.Data[0]);
    }

    /// <summary>
    /// Passes on the byte read by ReadOffsetTableBank25.
    /// </summary>
    private void ProcessMemoryBankGetOffsetTableBank25(CommunicationMessage message)
    {
        UpdateOffsetTableBank25(message.Data[0]);
    }

    /// <summary>
    /// Passes on the byte read by ReadOffsetTableBank26.
    /// </summary>
    private void ProcessMemoryBankGetOffsetTableBank26(CommunicationMessage message)
    {
        UpdateOffsetTableBank26(message.Data[0]);
    }
}
