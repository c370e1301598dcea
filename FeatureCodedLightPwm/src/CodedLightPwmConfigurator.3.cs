/*
 * Maps PWM duty cycles, per-percent offset tables, two 16-bit configuration registers and three
 * one-byte CRCs onto addresses in three device memory banks. Bank numbers, register addresses and
 * offset limits come from ConfigValues. Each write is wrapped in an unlock/lock pair, and every
 * byte sent is also appended to a per-bank byte list. The matching Write...Crc method later
 * reduces that list to one CRC byte and stores it, and the Reset... method empties the list, so a
 * reset belongs before a fresh write sequence and the CRC write after it. Reads request a byte
 * range and hand the reply to an Interpret... callback, which decodes big-endian values and passes
 * them on through the base class's Set... methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the PWM duty cycles, the offset tables and their CRCs in the memory banks of a device.
/// </summary>
internal class CodedLightPwmConfigurator : MemoryBankDevice
{
    /// <summary>
    /// First data address of the duty-cycle table in the configuration bank and of the first offset
    /// block in each offset bank.
    /// </summary>
    private const byte StartAddress = 4;
    private const byte DutyCycleCount = 10;
    /// <summary>
    /// Ten duty cycles of two bytes each.
    /// </summary>
    private const byte DutyCycleTableLength = 20;
    /// <summary>
    /// Bytes per percent step in an offset bank: five rows of OffsetRowLength bytes, so five steps
    /// fill addresses 4 to 253.
    /// </summary>
    private const byte OffsetBlockLength = 50;
    private const byte OffsetRowLength = 10;
    private const int OffsetsPerRow = 5;

    /// <summary>
    /// These properties look up ConfigValues again on every access instead of caching the result.
    /// </summary>
    private static ushort ConfigurationBank => (ushort)ConfigValues.Get(24);
    private static ushort Offset10To50Bank => (ushort)ConfigValues.Get(25);
    private static ushort Offset60To100Bank => (ushort)ConfigValues.Get(26);
    private static byte ConfigurationRegister => (byte)ConfigValues.Get(27);
    private static byte ConfigurationRegister28 => (byte)ConfigValues.Get(28);
    private static byte ConfigurationCrcRegister => (byte)ConfigValues.Get(29);
    private static byte OffsetCrcRegister => (byte)ConfigValues.Get(30);
    /// <summary>
    /// Inclusive bounds checked in WriteOffsetValues; a value equal to either limit is accepted.
    /// </summary>
    private static int OffsetUpperLimit => ConfigValues.Get(32);
    private static int OffsetLowerLimit => ConfigValues.Get(33);

    /// <summary>
    /// The three CRC byte lists start empty, so a CRC written before any data covers zero bytes.
    /// </summary>
    public CodedLightPwmConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        _calculateConfigurationCrc = new List<byte>();
        _calculateOffset10To50Crc = new List<byte>();
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Builds a new list on each call from the current ConfigValues entries.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>
    {
        ConfigurationBank,
        Offset10To50Bank,
        Offset60To100Bank
    };

    #region DutyCycles

    protected override void WriteDutyCycles(List<DutyCycle> dutyCycles, NetworkNode node)
    {
        // Only writes unlock the bank; the matching lock comes after the last duty cycle has been
        // written.
        UnlockMemoryBank(ConfigurationBank, node);

        foreach (DutyCycle dutyCycle in dutyCycles)
        {
            byte[] data = ToBigEndianBytes(dutyCycle.Value);
            // Each percent owns a two-byte slot: 10% maps to 4, 50% to 12 and 100% to 22. Integer
            // division puts 15% into the same slot as 10%.
            byte address = (byte)(StartAddress + (dutyCycle.Percent / 10 - 1) * 2);
            // Bytes join the CRC list in the order of the input list, not in address order, so the
            // order of the list changes the CRC.
            _calculateConfigurationCrc.AddRange(data);
            WriteMemoryBank(ConfigurationBank, address, data, node);
        }

        LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadDutyCycles(NetworkNode node)
    {
        // One 20-byte read from address 4 covers all ten slots and is decoded by
        // InterpretDutyCycles.
        ReadMemoryBank(ConfigurationBank, StartAddress, DutyCycleTableLength, InterpretDutyCycles, node);
    }

    #endregion

    #region Offsets

    protected override void WriteOffsetTables(List<PwmOffsetSet> offsets, NetworkNode node)
    {
        // The bank is chosen from the last entry alone, and every set in the list is then written
        // into that bank. Last() throws InvalidOperationException on an empty list.
        if (offsets.Last().Percent <= OffsetBlockLength)
        {
            UnlockMemoryBank(Offset10To50Bank, node);

            foreach (PwmOffsetSet offsetSet in offsets)
            {
                // Each percent gets a 50-byte block: 10% starts at 4, 20% at 54 and 50% at 204.
                // The five rows follow at +0, +10, +20, +30 and +40.
                byte address = (byte)(StartAddress + (offsetSet.Percent / 10 - 1) * OffsetBlockLength);
                WriteOffsetValues(offsetSet.FirstOffsets, address, Offset10To50Bank, node);
                WriteOffsetValues(offsetSet.SecondOffsets, (byte)(address + 10), Offset10To50Bank, node);
                WriteOffsetValues(offsetSet.ThirdOffsets, (byte)(address + 20), Offset10To50Bank, node);
                WriteOffsetValues(offsetSet.FourthOffsets, (byte)(address + 30), Offset10To50Bank, node);
                WriteOffsetValues(offsetSet.FifthOffsets, (byte)(address + 40), Offset10To50Bank, node);
            }

            LockMemoryBank(Offset10To50Bank, node);
            // Returning here leaves the 60–100% bank untouched.
            return;
        }

        UnlockMemoryBank(Offset60To100Bank, node);

        foreach (PwmOffsetSet offsetSet in offsets)
        {
            // Subtracting 6 restarts the blocks at the beginning of this bank: 60% starts at 4 and
            // 100% at 204.
            byte address = (byte)(StartAddress + (offsetSet.Percent / 10 - 6) * OffsetBlockLength);
            WriteOffsetValues(offsetSet.FirstOffsets, address, Offset60To100Bank, node);
            WriteOffsetValues(offsetSet.SecondOffsets, (byte)(address + 10), Offset60To100Bank, node);
            WriteOffsetValues(offsetSet.ThirdOffsets, (byte)(address + 20), Offset60To100Bank, node);
            WriteOffsetValues(offsetSet.FourthOffsets, (byte)(address + 30), Offset60To100Bank, node);
            WriteOffsetValues(offsetSet.FifthOffsets, (byte)(address + 40), Offset60To100Bank, node);
        }

        LockMemoryBank(Offset60To100Bank, node);
    }

    protected override void ReadOffsetsForPercent(NetworkNode node, int percent)
    {
        // A percent other than 10 to 50 matches no case, so nothing is read.
        byte address = (byte)(StartAddress + (percent / 10 - 1) * OffsetBlockLength);
        switch (percent)
        {
            case 10:
                ReadMemoryBank(Offset10To50Bank, address, OffsetBlockLength, InterpretOffsets10Percent, node);
                break;
            case 20:
                ReadMemoryBank(Offset10To50Bank, address, OffsetBlockLength, InterpretOffsets20Percent, node);
                break;
            case 30:
                ReadMemoryBank(Offset10To50Bank, address, OffsetBlockLength, InterpretOffsets30Percent, node);
                break;
            case 40:
                ReadMemoryBank(Offset10To50Bank, address, OffsetBlockLength, InterpretOffsets40Percent, node);
                break;
            case 50:
                ReadMemoryBank(Offset10To50Bank, address, OffsetBlockLength, InterpretOffsets50Percent, node);
                break;
        }
    }

    protected override void ReadPercentOffsetsBank26(NetworkNode node, int percent)
    {
        // Uses the same block layout as the write path; a percent outside 60 to 100 matches no
        // case and reads nothing.
        byte address = (byte)(StartAddress + (percent / 10 - 6) * OffsetBlockLength);
        switch (percent)
        {
            case 60:
                ReadMemoryBank(Offset60To100Bank, address, OffsetBlockLength, InterpretOffsets60Percent, node);
                break;
            case 70:
                ReadMemoryBank(Offset60To100Bank, address, OffsetBlockLength, InterpretOffsets70Percent, node);
                break;
            case 80:
                ReadMemoryBank(Offset60To100Bank, address, OffsetBlockLength, InterpretOffsets80Percent, node);
                break;
            case 90:
                ReadMemoryBank(Offset60To100Bank, address, OffsetBlockLength, InterpretOffsets90Percent, node);
                break;
            case 100:
                ReadMemoryBank(Offset60To100Bank, address, OffsetBlockLength, InterpretOffsets100Percent, node);
                break;
        }
    }

    #endregion

    #region ConfigurationData

    protected override void ProcessConfigurationBank(ushort data, NetworkNode node)
    {
        // The two register bytes also count toward the configuration CRC, just like the duty
        // cycles.
        byte[] bytes = ToBigEndianBytes(data);
        _calculateConfigurationCrc.AddRange(bytes);
        UnlockMemoryBank(ConfigurationBank, node);
        WriteMemoryBank(ConfigurationBank, ConfigurationRegister, bytes, node);
        LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadConfigurationRegister(NetworkNode node)
    {
        // Reads the two bytes that ProcessConfigurationBank writes.
        ReadMemoryBank(ConfigurationBank, ConfigurationRegister, 2, InterpretConfigurationRegister, node);
    }

    /// <summary>
    /// Same as ProcessConfigurationBank, but targets the register at ConfigurationRegister28.
    /// </summary>
    protected override void ProcessConfigurationBankAlt(ushort data, NetworkNode node)
    {
        byte[] bytes = ToBigEndianBytes(data);
        _calculateConfigurationCrc.AddRange(bytes);
        UnlockMemoryBank(ConfigurationBank, node);
        WriteMemoryBank(ConfigurationBank, ConfigurationRegister28, bytes, node);
        LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadConfigurationRegister28(NetworkNode node)
    {
        ReadMemoryBank(ConfigurationBank, ConfigurationRegister28, 2, InterpretConfigurationRegister28, node);
    }

    #endregion

    #region CRC

    protected override void ReadConfigurationRegister29(NetworkNode node)
    {
        // The stored CRC is a single byte.
        ReadMemoryBank(ConfigurationBank, ConfigurationCrcRegister, 1, InterpretConfigurationCrc, node);
    }

    protected override void ResetConfigurationCrc()
    {
        // Replaces the list, discarding every byte collected since the previous reset.
        _calculateConfigurationCrc = new List<byte>();
    }

    protected override void WriteConfigurationCrc(NetworkNode node)
    {
        // Covers every duty-cycle and configuration-register byte collected since the last reset,
        // in call order. Writing the CRC does not clear the list.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
        UnlockMemoryBank(ConfigurationBank, node);
        WriteMemoryBank(ConfigurationBank, ConfigurationCrcRegister, new byte[] { crc }, node);
        LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadConfigurationBank25(NetworkNode node)
    {
        // Both offset banks keep their CRC at the same OffsetCrcRegister address.
        ReadMemoryBank(Offset10To50Bank, OffsetCrcRegister, 1, InterpretOffset10To50Crc, node);
    }

    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        // Covers every row written into the 10–50% bank since the last reset.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
        UnlockMemoryBank(Offset10To50Bank, node);
        WriteMemoryBank(Offset10To50Bank, OffsetCrcRegister, new byte[] { crc }, node);
        LockMemoryBank(Offset10To50Bank, node);
    }

    protected override void ReadOffsetBank26Crc(NetworkNode node)
    {
        ReadMemoryBank(Offset60To100Bank, OffsetCrcRegister, 1, InterpretOffset60To100Crc, node);
    }

    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        // Covers every row written into the 60–100% bank since the last reset.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
        UnlockMemoryBank(Offset60To100Bank, node);
        WriteMemoryBank(Offset60To100Bank, OffsetCrcRegister, new byte[] { crc }, node);
        LockMemoryBank(Offset60To100Bank, node);
    }

    #endregion

    #region Helpers

    private static byte[] ToBigEndianBytes(ushort data)
    {
        byte[] bytes = new byte[2];
        // Most significant byte first: 0x1234 becomes { 0x12, 0x34 }.
        bytes[0] = (byte)(data >> 8 & 0xFF);
        bytes[1] = (byte)(data & 0xFF);
        return bytes;
    }

    private void WriteOffsetValues(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // The whole array is checked before any byte of this row is sent; one out-of-range value
        // throws and stops the write.
        if (data.Any(value => value > OffsetUpperLimit || value < OffsetLowerLimit))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.Get(14150), StringLookup.Get(14169)));
        }

        // Only the first five values are encoded, and an array shorter than five throws
        // IndexOutOfRangeException.
        byte[] bytes = new byte[OffsetRowLength];
        for (int i = 0; i < OffsetsPerRow; i++)
        {
            // Two's-complement big-endian: -2 becomes 0xFF, 0xFE.
            bytes[2 * i] = (byte)(data[i] >> 8 & 0xFF);
            bytes[2 * i + 1] = (byte)(data[i] & 0xFF);
        }

        // The CRC list is chosen by bank number; a bank matching neither list adds nothing to any
        // CRC.
        if (memoryBank == Offset10To50Bank)
        {
            _calculateOffset10To50Crc.AddRange(bytes);
        }

        if (memoryBank == Offset60To100Bank)
        {
            _calculateOffset60To100Crc.AddRange(bytes);
        }

        WriteMemoryBank(memoryBank, address, bytes, node);
    }

    #endregion

    #region ReceivingData

    private void InterpretDutyCycles(CommunicationMessage message)
    {
        List<DutyCycle> dutyCycles = new List<DutyCycle>();
        int index = 0;

        for (int i = 0; i < DutyCycleCount; i++)
        {
            // Two bytes per slot, high byte first: 0x01, 0x2C gives 300.
            ushort value = (ushort)((message.Data[index] << 8) + message.Data[1 + index]);
            // Slot i belongs to percent i × 10 + 10, so the slots run from 10% to 100%.
            dutyCycles.Add(new DutyCycle((byte)(i * 10 + 10)) { Value = value });
            index += 2;
        }

        SetDutyCycles(dutyCycles);
    }

    /// <summary>
    /// Each per-percent callback fixes the percent and the feature key, because ReadMemoryBank
    /// takes a one-argument callback.
    /// </summary>
    private void InterpretOffsets10Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 10);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets10Percent, offsetSet);
    }

    private void InterpretOffsets20Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 20);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets20Percent, offsetSet);
    }

    private void InterpretOffsets30Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 30);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets30Percent, offsetSet);
    }

    private void InterpretOffsets40Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 40);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets40Percent, offsetSet);
    }

    private void InterpretOffsets50Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 50);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets50Percent, offsetSet);
    }

    private void InterpretOffsets60Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 60);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets60Percent, offsetSet);
    }

    private void InterpretOffsets70Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 70);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets70Percent, offsetSet);
    }

    private void InterpretOffsets80Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 80);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets80Percent, offsetSet);
    }

    private void InterpretOffsets90Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 90);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets90Percent, offsetSet);
    }

    private void InterpretOffsets100Percent(CommunicationMessage message)
    {
        PwmOffsetSet offsetSet = InterpretOffsetSet(message, 100);
        SetPwmOffsets(FeatureSet.CodedLightPwm.PwmOffsets100Percent, offsetSet);
    }

    private PwmOffsetSet InterpretOffsetSet(CommunicationMessage message, int percent)
    {
        int index = 0;

        // The rows start at 0, 10, 20, 30 and 40 in the reply, mirroring the +0 to +40 row offsets
        // used when writing.
        return new PwmOffsetSet((byte)percent)
        {
            FirstOffsets = ReadOffsetValues(message, index),
            SecondOffsets = ReadOffsetValues(message, index + 10),
            ThirdOffsets = ReadOffsetValues(message, index + 20),
            FourthOffsets = ReadOffsetValues(message, index + 30),
            FifthOffsets = ReadOffsetValues(message, index + 40)
        };
    }

    private short[] ReadOffsetValues(CommunicationMessage message, int index)
    {
        short[] offsets = new short[OffsetsPerRow];
        int startIndex = index;

        for (int step = 0; step < OffsetsPerRow; step++)
        {
            // The short cast restores the sign: 0xFF, 0xFE gives 65534, which becomes -2.
            offsets[step] = (short)((message.Data[startIndex] << 8) + message.Data[startIndex + 1]);
            startIndex += 2;
        }

        return offsets;
    }

    private void InterpretConfigurationRegister28(CommunicationMessage message)
    {
        // Decodes the two bytes read by ReadConfigurationRegister28, high byte first.
        ushort value = (ushort)((message.Data[0] << 8) + message.Data[1]);
        SetConfigurationRegister28Value(value);
    }

    private void InterpretConfigurationRegister(CommunicationMessage message)
    {
        ushort value = (ushort)((message.Data[0] << 8) + message.Data[1]);
        SetConfigurationRegisterValue(value);
    }

    private void InterpretConfigurationCrc(CommunicationMessage message)
    {
        // The reply of a one-byte read carries the CRC in its first byte; the offset CRC callbacks
        // below work the same way.
        SetConfigurationCrc(message.Data[0]);
    }

    private void InterpretOffset10To50Crc(CommunicationMessage message)
    {
        SetOffset10To50Crc(message.Data[0]);
    }

    private void InterpretOffset60To100Crc(CommunicationMessage message)
    {
        SetOffset60To100Crc(message.Data[0]);
    }

    #endregion
}
