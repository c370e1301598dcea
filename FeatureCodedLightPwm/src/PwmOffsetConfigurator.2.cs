using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Writes and reads back the PWM duty cycle offsets, the per-duty offset tables and their checksums
/// in three memory banks of a node. Every value is stored as two bytes, high byte first.
/// </summary>
internal class PwmOffsetConfigurator : MemoryBankDeviceBase
{
    private const int PERCENT_STEP = 10;
    private const int DUTY_CYCLE_COUNT = 10;
    private const byte BANK_ADDRESS_DUTY_CYCLES = 4;
    /// <summary>
    /// Ten duty cycles of two bytes each (DUTY_CYCLE_COUNT * OFFSET_BYTE_SIZE). Keep it in step
    /// with both of those constants.
    /// </summary>
    private const byte DUTY_CYCLE_BYTE_COUNT = 20;
    private const int OFFSET_BYTE_SIZE = 2;
    private const int OFFSET_VALUE_COUNT = 5;
    private const int OFFSET_ARRAY_BYTE_SIZE = OFFSET_VALUE_COUNT * OFFSET_BYTE_SIZE;
    /// <summary>
    /// One duty cycle block holds five arrays of OFFSET_ARRAY_BYTE_SIZE bytes each, so 5 * 10 = 50
    /// bytes.
    /// </summary>
    private const int OFFSET_BLOCK_BYTE_SIZE = 50;
    /// <summary>
    /// The 60% to 100% bank starts its blocks at 60%, so 60 / 10 - 6 gives block 0 in that bank.
    /// </summary>
    private const int FIRST_BLOCK_60_TO_100_PERCENT = 6;
    private const int BITS_PER_BYTE = 8;

    private static readonly ushort DUTY_CYCLE_MEM_BANK = (ushort)ConfigConstants.sb(24);
    private static readonly ushort OFFSETS_10_TO_50_MEM_BANK = (ushort)ConfigConstants.sb(25);
    private static readonly ushort OFFSETS_60_TO_100_MEM_BANK = (ushort)ConfigConstants.sb(26);
    private static readonly byte WRITE_ADDRESS_BANK_COMMAND = (byte)ConfigConstants.sb(27);
    private static readonly byte WRITE_ADDRESS_SECOND_BANK_COMMAND = (byte)ConfigConstants.sb(28);
    private static readonly byte ADDRESS_CONFIGURATION_CRC = (byte)ConfigConstants.sb(29);
    private static readonly byte ADDRESS_OFFSETS_CRC = (byte)ConfigConstants.sb(30);
    private static readonly int VALUE_MASK = ConfigConstants.sb(31);
    private static readonly int OFFSET_MAXIMUM = ConfigConstants.sb(32);
    private static readonly int OFFSET_MINIMUM = ConfigConstants.sb(33);

    /// <summary>
    /// Memory banks that are used by this implementation.
    /// </summary>
    /// <returns>List of memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { DUTY_CYCLE_MEM_BANK, OFFSETS_10_TO_50_MEM_BANK, OFFSETS_60_TO_100_MEM_BANK };
    }

    /// <summary>
    /// Writes the CLC PWM duty cycle offsets to the <paramref name="node"/> duty cycle
    /// memory bank.
    /// </summary>
    /// <param name="dutyCycles">List of duty cycles as set by the user.</param>
    /// <param name="node">Relevant network-node.</param>
    protected override void writeSetup(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
        UnlockMemoryBank(DUTY_CYCLE_MEM_BANK, node);

        byte[] values = { };

        foreach (var dutyCycle in dutyCycles)
        {
            // Each duty cycle takes two bytes from address 4 on. For 10% this gives 4 + (1 - 1) *
            // 2 = 4, and for 100% it gives 4 + 9 * 2 = 22. vh must be a multiple of 10 from 10 to
            // 100. Integer division drops any remainder, so 15 lands on the 10% slot.
            var memoryAddress = (byte)(BANK_ADDRESS_DUTY_CYCLES + (dutyCycle.vh / PERCENT_STEP - 1) * OFFSET_BYTE_SIZE);
            values = ConvertOffset(dutyCycle.vi);
            // The bytes go into the configuration checksum in the same order they are written. The
            // checksum therefore depends on the order of the entries in dutyCycles.
            _calculateConfigurationCrc.AddRange(values);
            WriteMemoryBank(DUTY_CYCLE_MEM_BANK, memoryAddress, values, node);

        }

        LockMemoryBank(DUTY_CYCLE_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the duty cycle offsets from the <paramref name="node"/> duty cycle memory bank.
    /// </summary>
    /// <param name="node">Network node to communicate with.</param>
    protected override void ReadDutyCycleBank(NetworkNode node)
    {
        ReadMemoryBank(DUTY_CYCLE_MEM_BANK, BANK_ADDRESS_DUTY_CYCLES, DUTY_CYCLE_BYTE_COUNT, readDutyCycles, node);
    }

    /// <summary>
    /// Writes the offsets of all given duty cycles to the offset memory bank that belongs to them.
    /// </summary>
    /// <param name="offsets">Offsets per duty cycle.</param>
    /// <param name="node">Relevant network-node.</param>
    protected override void WriteOffsetBanks(List<OffsetEntry> offsets, NetworkNode node)
    {
        // Only the last entry picks the bank, and every entry is written into that bank. The list
        // must not be empty, because Last() throws on an empty list. It must also hold only 10% to
        // 50% entries or only 60% to 100% entries.
        if (offsets.Last().vj <= 50)
        {
            UnlockMemoryBank(OFFSETS_10_TO_50_MEM_BANK, node);

            foreach (var offset in offsets)
            {
                // Blocks are 50 bytes apart, starting at address 4. For 10% this gives 4, and for
                // 50% it gives 4 + 4 * 50 = 204. The last array of the 50% block then starts at
                // 204 + 40 = 244, which still fits in a byte address.
                var address = (byte)(BANK_ADDRESS_DUTY_CYCLES + (offset.vj / PERCENT_STEP - 1) * OFFSET_BLOCK_BYTE_SIZE);
                writeOffsetValues(offset.vk, address, OFFSETS_10_TO_50_MEM_BANK, node);
                // The five arrays of one block follow each other, each OFFSET_ARRAY_BYTE_SIZE
                // bytes further on.
                writeOffsetValues(offset.vl, (byte)(address + OFFSET_ARRAY_BYTE_SIZE), OFFSETS_10_TO_50_MEM_BANK, node);
                writeOffsetValues(offset.vm, (byte)(address + 2 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_10_TO_50_MEM_BANK, node);
                writeOffsetValues(offset.vn, (byte)(address + 3 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_10_TO_50_MEM_BANK, node);
                writeOffsetValues(offset.vo, (byte)(address + 4 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_10_TO_50_MEM_BANK, node);
            }

            LockMemoryBank(OFFSETS_10_TO_50_MEM_BANK, node);
            return;
        }

        UnlockMemoryBank(OFFSETS_60_TO_100_MEM_BANK, node);

        foreach (var offset in offsets)
        {
            // Same layout as the first bank, shifted so that 60% starts at 4 and 100% starts at 4
            // + 4 * 50 = 204.
            var address = (byte)(BANK_ADDRESS_DUTY_CYCLES + (offset.vj / PERCENT_STEP - FIRST_BLOCK_60_TO_100_PERCENT) * OFFSET_BLOCK_BYTE_SIZE);
            writeOffsetValues(offset.vk, address, OFFSETS_60_TO_100_MEM_BANK, node);
            writeOffsetValues(offset.vl, (byte)(address + OFFSET_ARRAY_BYTE_SIZE), OFFSETS_60_TO_100_MEM_BANK, node);
            writeOffsetValues(offset.vm, (byte)(address + 2 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_60_TO_100_MEM_BANK, node);
            writeOffsetValues(offset.vn, (byte)(address + 3 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_60_TO_100_MEM_BANK, node);
            writeOffsetValues(offset.vo, (byte)(address + 4 * OFFSET_ARRAY_BYTE_SIZE), OFFSETS_60_TO_100_MEM_BANK, node);
        }

        LockMemoryBank(OFFSETS_60_TO_100_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the offsets of a duty cycle from 10% to 50% from the <paramref name="node"/> memory bank.
    /// </summary>
    /// <param name="node">Network node to communicate with.</param>
    /// <param name="percent">Duty cycle value that will be fetched.</param>
    protected override void ReadOffsetForPercent(NetworkNode node, int percent)
    {
        // Uses the same block address as WriteOffsetBanks: 10% reads from address 4, 50% reads
        // from address 204.
        var bankAddress = (byte)(BANK_ADDRESS_DUTY_CYCLES + (percent / PERCENT_STEP - 1) * OFFSET_BLOCK_BYTE_SIZE);

        var numberOfBytesToRead = (byte)OFFSET_BLOCK_BYTE_SIZE;

        // Only 10, 20, 30, 40 and 50 start a read. Any other value reads nothing.
        switch (percent)
        {
            case (10):
            {
                ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm10Percent, node);
                break;
            }
            case (20):
            {
                ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm20Percent, node);
                break;
            }
            case (30):
            {
                ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm30Percent, node);
                break;
            }
            case (40):
            {
                ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm40Percent, node);
                break;
            }
            case (50):
            {
                ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm50Percent, node);
                break;
            }
        }
    }

    /// <summary>
    /// Reads the offsets of a duty cycle from 60% to 100% from the <paramref name="node"/> memory bank.
    /// </summary>
    /// <param name="node">Network node to communicate with.</param>
    /// <param name="percent">Duty cycle value that will be fetched.</param>
    protected override void ReadOffsetBank26ForPercent(NetworkNode node, int percent)
    {
        // Uses the same block address as WriteOffsetBanks for the second bank: 60% reads from
        // address 4, 100% reads from address 204.
        var bankAddress = (byte)(BANK_ADDRESS_DUTY_CYCLES + (percent / PERCENT_STEP - FIRST_BLOCK_60_TO_100_PERCENT) * OFFSET_BLOCK_BYTE_SIZE);

        var numberOfBytesToRead = (byte)OFFSET_BLOCK_BYTE_SIZE;

        // Only 60, 70, 80, 90 and 100 start a read. Any other value reads nothing.
        switch (percent)
        {
            case (60):
            {
                ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm60Percent, node);
                break;
            }
            case (70):
            {
                ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm70Percent, node);
                break;
            }
            case (80):
            {
                ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm80Percent, node);
                break;
            }
            case (90):
            {
                ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm90Percent, node);
                break;
            }
            case (100):
            {
                ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, bankAddress, numberOfBytesToRead, readBankApplicationDataConfigurationOffsetPwm100Percent, node);
                break;
            }
        }
    }

    /// <summary>
    /// Writes a value to the duty cycle memory bank.
    /// </summary>
    /// <param name="data">Value to be written.</param>
    /// <param name="node">Relevant network node.</param>
    protected override void ExecuteBankCommand(ushort data, NetworkNode node)
    {
        byte[] memoryBankValue = ConvertOffset(data);

        // The value is added to the configuration checksum before the write. It must go between
        // ResetConfigurationCrc and WriteConfigurationCrc to be covered by the stored checksum.
        _calculateConfigurationCrc.AddRange(memoryBankValue);

        // Each write is wrapped in unlock and lock, so the bank is locked again after this call.
        UnlockMemoryBank(DUTY_CYCLE_MEM_BANK, node);

        WriteMemoryBank(DUTY_CYCLE_MEM_BANK, WRITE_ADDRESS_BANK_COMMAND, memoryBankValue, node);

        LockMemoryBank(DUTY_CYCLE_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the value written by <see cref="ExecuteBankCommand"/> back from the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void ReadBank24Setting27(NetworkNode node)
    {
        // Reads the two bytes written by ExecuteBankCommand. readBankCommandValue puts them back
        // together high byte first.
        ReadMemoryBank(DUTY_CYCLE_MEM_BANK, WRITE_ADDRESS_BANK_COMMAND, (byte)OFFSET_BYTE_SIZE, readBankCommandValue, node);
    }

    /// <summary>
    /// Writes a second value to the duty cycle memory bank.
    /// </summary>
    /// <param name="data">Value to be written.</param>
    /// <param name="node">Relevant network node.</param>
    protected override void ExecuteSecondBankCommand(ushort data, NetworkNode node)
    {
        byte[] memoryBankValue = ConvertOffset(data);

        // Like ExecuteBankCommand, the value counts toward the configuration checksum in call
        // order.
        _calculateConfigurationCrc.AddRange(memoryBankValue);

        UnlockMemoryBank(DUTY_CYCLE_MEM_BANK, node);

        WriteMemoryBank(DUTY_CYCLE_MEM_BANK, WRITE_ADDRESS_SECOND_BANK_COMMAND, memoryBankValue, node);

        LockMemoryBank(DUTY_CYCLE_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the value written by <see cref="ExecuteSecondBankCommand"/> back from the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void ReadBank24Setting28(NetworkNode node)
    {
        ReadMemoryBank(DUTY_CYCLE_MEM_BANK, WRITE_ADDRESS_SECOND_BANK_COMMAND, (byte)OFFSET_BYTE_SIZE, readSecondBankCommandValue, node);
    }

    /// <summary>
    /// Reads the configuration checksum from the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void ReadBank24Setting29(NetworkNode node)
    {
        // The checksum is a single byte.
        ReadMemoryBank(DUTY_CYCLE_MEM_BANK, ADDRESS_CONFIGURATION_CRC, 1, readConfigurationCrc, node);
    }

    /// <summary>
    /// Starts a new configuration checksum.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        // Drops all bytes collected so far. Call this before the writes that the next
        // WriteConfigurationCrc must cover.
        _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// Writes the configuration checksum to the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void WriteConfigurationCrc(NetworkNode node)
    {
            // The checksum covers every byte added since the last reset, in the order it was
            // added. The node is expected to hold the same bytes in the same order.
            var value = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

            UnlockMemoryBank(DUTY_CYCLE_MEM_BANK, node);

            byte[] bytes = new byte[1];
            bytes[0] = value;

            WriteMemoryBank(DUTY_CYCLE_MEM_BANK, ADDRESS_CONFIGURATION_CRC, bytes, node);

            LockMemoryBank(DUTY_CYCLE_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the checksum of the 10% to 50% offsets from the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void ReadBank25Setting30(NetworkNode node)
    {
        ReadMemoryBank(OFFSETS_10_TO_50_MEM_BANK, ADDRESS_OFFSETS_CRC, 1, readOffset10To50Crc, node);
    }

    /// <summary>
    /// Starts a new checksum over the 10% to 50% offsets.
    /// </summary>
    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Writes the checksum of the 10% to 50% offsets to the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        // Covers only the arrays written to the 10% to 50% bank since ResetOffset10To50Crc, in
        // write order.
        var value = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        UnlockMemoryBank(OFFSETS_10_TO_50_MEM_BANK, node);

        byte[] bytes = new byte[1];
        bytes[0] = value;

        WriteMemoryBank(OFFSETS_10_TO_50_MEM_BANK, ADDRESS_OFFSETS_CRC, bytes, node);

        LockMemoryBank(OFFSETS_10_TO_50_MEM_BANK, node);
    }

    /// <summary>
    /// Reads the checksum of the 60% to 100% offsets from the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void ReadBank26Setting30(NetworkNode node)
    {
        ReadMemoryBank(OFFSETS_60_TO_100_MEM_BANK, ADDRESS_OFFSETS_CRC, 1, readOffset60To100Crc, node);
    }

    /// <summary>
    /// Starts a new checksum over the 60% to 100% offsets.
    /// </summary>
    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Writes the checksum of the 60% to 100% offsets to the node.
    /// </summary>
    /// <param name="node">Relevant network-node.</param>
    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        // Covers only the arrays written to the 60% to 100% bank since ResetOffset60To100Crc, in
        // write order.
        var value = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        UnlockMemoryBank(OFFSETS_60_TO_100_MEM_BANK, node);

        byte[] bytes = new byte[1];
        bytes[0] = value;

        WriteMemoryBank(OFFSETS_60_TO_100_MEM_BANK, ADDRESS_OFFSETS_CRC, bytes, node);

        LockMemoryBank(OFFSETS_60_TO_100_MEM_BANK, node);
    }

    /// <summary>
    /// Splits a 16-bit value into two bytes, high byte first, each masked with VALUE_MASK. The read
    /// methods put the value back together in the same order.
    /// </summary>
    private static byte[] ConvertOffset(ushort data)
    {
        var memoryBankValue = new byte[OFFSET_BYTE_SIZE];

        memoryBankValue[0] = (byte)((data >> BITS_PER_BYTE) & VALUE_MASK);
        memoryBankValue[1] = (byte)(data & VALUE_MASK);

        return memoryBankValue;
    }

    /// <summary>
    /// Checks and writes one array of offset values, adding it to the checksum of its memory bank.
    /// </summary>
    /// <param name="data">Offset values to be written.</param>
    /// <param name="address">Address within the memory bank.</param>
    /// <param name="memoryBank">Memory bank to write to.</param>
    /// <param name="node">Relevant network-node.</param>
    private void writeOffsetValues(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // The whole array is checked before any byte is built or added to a checksum. An
        // out-of-range value throws ArgumentException and leaves both the checksum and the bank
        // unchanged. Arrays already written earlier in the same WriteOffsetBanks call stay
        // written.
        if (data.Any(value => value > OFFSET_MAXIMUM || value < OFFSET_MINIMUM))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cf.ry(15695), cf.ry(15700)));
        }

        var values = new byte[OFFSET_ARRAY_BYTE_SIZE];

        // data must hold at least OFFSET_VALUE_COUNT values, or the index goes out of range. Only
        // the first five values are used.
        for (var index = 0; index < OFFSET_VALUE_COUNT; index++)
        {
            // Shifting a negative short keeps its sign bits, so the high byte carries the sign.
            // parseOffsetValues gets the sign back through its cast to short.
            values[index * OFFSET_BYTE_SIZE] = (byte)((data[index] >> BITS_PER_BYTE) & VALUE_MASK);
            values[index * OFFSET_BYTE_SIZE + 1] = (byte)(data[index] & VALUE_MASK);
        }

        // Picks the checksum that belongs to the target bank. For any other bank, the bytes are
        // written but added to no checksum.
        if (memoryBank == OFFSETS_10_TO_50_MEM_BANK)
        {
            _calculateOffset10To50Crc.AddRange(values);
        }

        if (memoryBank == OFFSETS_60_TO_100_MEM_BANK)
        {
            _calculateOffset60To100Crc.AddRange(values);
        }

        WriteMemoryBank(memoryBank, address, values, node);
    }

    /// <summary>
    /// Parses the duty cycle offsets read back from the node.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readDutyCycles(CommunicationMessage message)
    {
        var index = 0;
        var dutyCycles = new List<DutyCycleEntry>();

        // The bytes follow the write layout: entry count sits at byte count * 2, and its percent
        // is count * 10 + 10, so 10% up to 100%. The message must hold at least DUTY_CYCLE_COUNT *
        // 2 bytes.
        for (var count = 0; count < DUTY_CYCLE_COUNT; count++)
        {
            // Undoes ConvertOffset: high byte shifted up by eight bits plus low byte.
            var offset = (ushort)((message.Data[index] << BITS_PER_BYTE) + message.Data[index + 1]);
            dutyCycles.Add(new DutyCycleEntry((byte)(count * PERCENT_STEP + PERCENT_STEP)) { vi = offset });
            index += OFFSET_BYTE_SIZE;
        }

        en(dutyCycles);
    }

    /// <summary>
    /// Parses data from offset 10% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm10Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 10);
        en(CodedLightPwm.PwmOffsets10Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 20% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm20Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 20);
        en(CodedLightPwm.PwmOffsets20Percent, offsets);
    }

    /// <summary>
    /// Parses data from offset 30% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm30Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 30);
        en(CodedLightPwm.PwmOffsets30Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 40% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm40Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 40);
        en(CodedLightPwm.PwmOffsets40Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 50% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm50Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 50);
        en(CodedLightPwm.PwmOffsets50Percent, offsets);
    }

    /// <summary>
    /// Parses data from offset 60% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm60Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 60);
        en(CodedLightPwm.PwmOffsets60Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 70% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm70Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 70);
        en(CodedLightPwm.PwmOffsets70Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 80% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm80Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 80);
        en(CodedLightPwm.PwmOffsets80Percent, offsets);
    }
    /// <summary>
    /// Parses data from offset 90% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm90Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 90);
        en(CodedLightPwm.PwmOffsets90Percent, offsets);
    }

    /// <summary>
    /// Parses data from offset 100% offset value.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    private void readBankApplicationDataConfigurationOffsetPwm100Percent(CommunicationMessage message)
    {
        var offsets = bankAddApplicationDataNodeOffsets(message, 100);
        en(CodedLightPwm.PwmOffsets100Percent, offsets);
    }

    /// <summary>
    /// Parses the five offset arrays of one duty cycle.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    /// <param name="percent">Duty cycle percentage.</param>
    /// <returns>Offsets of the duty cycle.</returns>
    private OffsetEntry bankAddApplicationDataNodeOffsets(CommunicationMessage message, int percent)
    {
        // The message starts at the beginning of the block, so each array is found at a multiple
        // of OFFSET_ARRAY_BYTE_SIZE from byte 0.
        var index = 0;

        return new OffsetEntry((byte)percent)
        {
            vk = parseOffsetValues(message, index),
            vl = parseOffsetValues(message, index + OFFSET_ARRAY_BYTE_SIZE),
            vm = parseOffsetValues(message, index + 2 * OFFSET_ARRAY_BYTE_SIZE),
            vn = parseOffsetValues(message, index + 3 * OFFSET_ARRAY_BYTE_SIZE),
            vo = parseOffsetValues(message, index + 4 * OFFSET_ARRAY_BYTE_SIZE)
        };
    }

    /// <summary>
    /// Parses one array of offset values starting at <paramref name="index"/>.
    /// </summary>
    /// <param name="message">Data read back from the node.</param>
    /// <param name="index">Index of the first byte.</param>
    /// <returns>Offset values.</returns>
    private short[] parseOffsetValues(CommunicationMessage message, int index)
    {
        var values = new short[OFFSET_VALUE_COUNT];

        for (var count = 0; count < OFFSET_VALUE_COUNT; count++)
        {
            // The cast to short turns values from 0x8000 up back into negative offsets, matching
            // how writeOffsetValues split them.
            values[count] = (short)((message.Data[index] << BITS_PER_BYTE) + message.Data[index + 1]);
            index += OFFSET_BYTE_SIZE;
        }

        return values;
    }

    private void readSecondBankCommandValue(CommunicationMessage message)
    {
        // Puts the two bytes back together high byte first, the order ConvertOffset writes them.
        var value = (ushort)((message.Data[0] << BITS_PER_BYTE) + message.Data[1]);
        en(value);
    }

    private void readBankCommandValue(CommunicationMessage message)
    {
        var value = (ushort)((message.Data[0] << BITS_PER_BYTE) + message.Data[1]);
        eo(value);
    }

    private void readConfigurationCrc(CommunicationMessage message)
    {
        // The stored checksum is a single byte, so only the first byte of the message is used.
        en(message.Data[0]);
    }

    private void readOffset10To50Crc(CommunicationMessage message)
    {
        eo(message.Data[0]);
    }

    private void readOffset60To100Crc(CommunicationMessage message)
    {
        ep(message.Data[0]);
    }
}
