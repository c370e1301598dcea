/*
 * Reads and writes a coded-light PWM setup held in three memory banks of a network node. One bank
 * holds ten duty cycles plus configuration words and a CRC byte, and two banks split ten offset
 * sets between 10–50 % and 60–100 %. Every write is bracketed by unlocking and relocking its bank,
 * and the bytes written are also appended to a per-bank list. A caller resets that list, performs
 * the writes, then calls the matching Write...Crc method, which stores an 8-bit CRC of the
 * collected bytes at the bank's CRC address. Reads pass a handler that decodes the response's
 * big-endian bytes and hands the result to en, eo or ep.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;

using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

using Utility.FeatureSet;

using static Utility.Calculation;

/// <summary>
/// Maps the base class's bank operations onto fixed addresses; every multi-byte value is stored
/// high byte first.
/// </summary>
internal class CodedLightPwmConfigurator : MemoryBankAccessor
{
    private const int PercentStep = 10;
    private const int DutyCycleCount = 10;
    private const int HalfPercent = 50;
    /// <summary>
    /// Duty-cycle blocks and offset sets both start at byte 4 of their bank.
    /// </summary>
    private const int FirstBlockAddress = 4;
    private const int OffsetValueCount = 5;
    /// <summary>
    /// One offset block is five 16-bit values (10 bytes), and one offset set is five such blocks
    /// (50 bytes).
    /// </summary>
    private const int OffsetBlockLength = 10;
    private const int OffsetSetLength = 50;
    private const int ByteShift = 8;
    private const int ByteMask = 0xFF;

    /// <summary>
    /// Bank numbers, single-value addresses and the allowed offset range come from ConstantTable at
    /// type initialization.
    /// </summary>
    private static readonly ushort ConfigurationBank = (ushort)ConstantTable.sb(24);
    private static readonly ushort Offset10To50Bank = (ushort)ConstantTable.sb(25);
    private static readonly ushort Offset60To100Bank = (ushort)ConstantTable.sb(26);
    private static readonly byte ConfigurationWordAddress = (byte)ConstantTable.sb(27);
    private static readonly byte ConfigurationShortAddress = (byte)ConstantTable.sb(28);
    private static readonly byte ConfigurationCrcAddress = (byte)ConstantTable.sb(29);
    private static readonly byte OffsetCrcAddress = (byte)ConstantTable.sb(30);
    private static readonly int MaximumOffsetValue = ConstantTable.sb(32);
    private static readonly int MinimumOffsetValue = ConstantTable.sb(33);

    /// <summary>
    /// The three CRC lists start empty and grow with every write until the matching Reset method
    /// replaces them.
    /// </summary>
    public CodedLightPwmConfigurator(ICommunicationManager commManager) : base(commManager)
    {
      _calculateConfigurationCrc = new List<byte>();
      _calculateOffset10To50Crc = new List<byte>();
      _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Must stay in step with the banks the other methods address.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
      return new List<ushort> {ConfigurationBank,
                               Offset10To50Bank,
                               Offset60To100Bank};
    }

    /// <summary>
    /// Writes each entry as two bytes at 4 + (vh / 10 − 1) × 2, so vh 10 lands at 4 and vh 100 at
    /// 22; integer division means vh 15 writes where vh 10 does. Entries are written in list order
    /// and their bytes join the configuration CRC list in that order, so the CRC depends on the
    /// order.
    /// </summary>
    protected override void WriteDutyCycles(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
      UnlockMemoryBank(ConfigurationBank, node);
      foreach (DutyCycleEntry dutyCycle in dutyCycles)
      {
        var address  = (byte)(FirstBlockAddress + (dutyCycle.vh / PercentStep - 1) * 2);
        var data     = WriteData(dutyCycle.vi);
        _calculateConfigurationCrc.AddRange(data);

        WriteMemoryBank(ConfigurationBank, address, data, node);
      }

      LockMemoryBank(ConfigurationBank, node);
    }

    /// <summary>
    /// Reads all ten duty cycles in one request, 20 bytes from byte 4, which
    /// PwmRuntimeConfiguration decodes.
    /// </summary>
    protected override void RequestDutyCycleBank(NetworkNode node)
    {
      ReadMemoryBank(ConfigurationBank,
                     (byte)FirstBlockAddress,
                     (byte)(DutyCycleCount * 2),
                     PwmRuntimeConfiguration,
                     node);
    }

    protected override void WriteOffsetBanks(List<PwmOffsetSet> offsets, NetworkNode node)
    {
      // The bank is chosen from the last entry alone: if its vj is 50 or less every entry goes to
      // the lower bank, otherwise every entry goes to the upper bank. An empty list makes Last()
      // throw InvalidOperationException before anything is unlocked.
      if (offsets.Last().vj <= HalfPercent)
      {
        UnlockMemoryBank(Offset10To50Bank, node);
        foreach (var offset in offsets)
        {
          // Each set takes 50 bytes: vj 10 starts at 4 and vj 50 at 204, which still fits in a
          // byte; the five arrays follow at +0, +10, +20, +30 and +40.
          var address = (byte)(FirstBlockAddress + (offset.vj / PercentStep - 1) * OffsetSetLength);
          WriteOffset(offset.vk, address, Offset10To50Bank, node);
          WriteOffset(offset.vl, (byte)(address + 10), Offset10To50Bank, node);
          WriteOffset(offset.vm, (byte)(address + 20), Offset10To50Bank, node);
          WriteOffset(offset.vn, (byte)(address + 30), Offset10To50Bank, node);
          WriteOffset(offset.vo, (byte)(address + 40), Offset10To50Bank, node);
        }

        LockMemoryBank(Offset10To50Bank, node);
        // Returning here keeps the upper-bank path from also running.
        return;
      }

      UnlockMemoryBank(Offset60To100Bank, node);
      foreach (var offset in offsets)
      {
        // Subtracting 6 restarts the layout in the second bank, so vj 60 starts at 4 and vj 100 at
        // 204.
        var address = (byte)(FirstBlockAddress + (offset.vj / PercentStep - 6) * OffsetSetLength);
        WriteOffset(offset.vk, address, Offset60To100Bank, node);
        WriteOffset(offset.vl, (byte)(address + 10), Offset60To100Bank, node);
        WriteOffset(offset.vm, (byte)(address + 20), Offset60To100Bank, node);
        WriteOffset(offset.vn, (byte)(address + 30), Offset60To100Bank, node);
        WriteOffset(offset.vo, (byte)(address + 40), Offset60To100Bank, node);
      }

      LockMemoryBank(Offset60To100Bank, node);
    }

    /// <summary>
    /// Reads the 50-byte set for 10–50 % from the lower bank with a percent-specific handler; any
    /// other percent matches no case and sends nothing.
    /// </summary>
    protected override void ReadOffsetsByPercent(NetworkNode node, int percent)
    {
      var length = (byte)OffsetSetLength;
      var address = (byte)(FirstBlockAddress + (percent / PercentStep - 1) * length);
      switch (percent)
      {
        case 10:
          ReadMemoryBank(Offset10To50Bank, address, length, PwmOffsets10PercentRead, node);
          break;
        case 20:
          ReadMemoryBank(Offset10To50Bank, address, length, PwmOffsets20PercentRead, node);
          break;
        case 30:
          ReadMemoryBank(Offset10To50Bank, address, length, PwmOffsets30PercentRead, node);
          break;
        case 40:
          ReadMemoryBank(Offset10To50Bank, address, length, PwmOffsets40PercentRead, node);
          break;
        case 50:
          ReadMemoryBank(Offset10To50Bank, address, length, PwmOffsets50PercentRead, node);
          break;
      }
    }

    /// <summary>
    /// Same layout for the upper bank: 60 maps to address 4 and 100 to 204; percents other than
    /// 60–100 in tens send nothing.
    /// </summary>
    protected override void ReadOffsetsByPercentBank26(NetworkNode node, int percent)
    {
      var length = (byte)OffsetSetLength;
      var address = (byte)(FirstBlockAddress + (percent / PercentStep - 6) * length);
      switch (percent)
      {
        case 60:
          ReadMemoryBank(Offset60To100Bank, address, length, PwmOffsets60PercentRead, node);
          break;
        case 70:
          ReadMemoryBank(Offset60To100Bank, address, length, PwmOffsets70PercentRead, node);
          break;
        case 80:
          ReadMemoryBank(Offset60To100Bank, address, length, PwmOffsets80PercentRead, node);
          break;
        case 90:
          ReadMemoryBank(Offset60To100Bank, address, length, PwmOffsets90PercentRead, node);
          break;
        case 100:
          ReadMemoryBank(Offset60To100Bank, address, length, PwmOffsets100PercentRead, node);
          break;
      }
    }

    /// <summary>
    /// The value is stored as two bytes, high first, at its own address, and its bytes join the
    /// configuration CRC list just like duty-cycle bytes.
    /// </summary>
    protected override void ProcessConfigurationCommand(ushort data, NetworkNode node)
    {
      var value = WriteData(data);
      _calculateConfigurationCrc.AddRange(value);
      UnlockMemoryBank(ConfigurationBank, node);
      WriteMemoryBank(ConfigurationBank, ConfigurationWordAddress, value, node);
      LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadConfigurationWord(NetworkNode node) =>
        ReadMemoryBank(ConfigurationBank,
                       ConfigurationWordAddress,
                       2,
                       ConfigurationWordRead,
                       node);

    /// <summary>
    /// Same steps as ProcessConfigurationCommand, but at ConfigurationShortAddress.
    /// </summary>
    protected override void ProcessConfigurationChunk(ushort data, NetworkNode node)
    {
      var value = WriteData(data);
      _calculateConfigurationCrc.AddRange(value);
      UnlockMemoryBank(ConfigurationBank, node);
      WriteMemoryBank(ConfigurationBank, ConfigurationShortAddress, value, node);
      LockMemoryBank(ConfigurationBank, node);
    }

    protected override void ReadConfigurationShort(NetworkNode node) =>
        ReadMemoryBank(ConfigurationBank,
                       ConfigurationShortAddress,
                       2,
                       ConfigurationShortRead,
                       node);

    /// <summary>
    /// Reads back the single stored configuration CRC byte.
    /// </summary>
    protected override void ReadConfigurationByte(NetworkNode node) =>
        ReadMemoryBank(ConfigurationBank,
                       ConfigurationCrcAddress,
                       1,
                       ConfigurationByteRead,
                       node);

    /// <summary>
    /// Replacing the list drops bytes collected by earlier writes; call it before a new write
    /// sequence so the CRC covers only that sequence.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
      _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// Computes the CRC over all configuration bytes written since the last reset, in write order,
    /// and stores the one-byte result.
    /// </summary>
    protected override void WriteConfigurationCrc(NetworkNode node)
    {
      byte checkSum = Calculate8BitPolynomialCrcWithInversedOutput(
          _calculateConfigurationCrc.ToArray());

      UnlockMemoryBank(ConfigurationBank, node);
      WriteMemoryBank(ConfigurationBank,
                      ConfigurationCrcAddress,
                      new[]
                      {
                        checkSum
                      },
                      node);
      LockMemoryBank(ConfigurationBank, node);
    }

    /// <summary>
    /// Reads the stored CRC byte of the 10–50 % bank.
    /// </summary>
    protected override void RequestBank25Byte(NetworkNode node) =>
        ReadMemoryBank(Offset10To50Bank,
                       OffsetCrcAddress,
                       1,
                       Offset10To50ByteRead,
                       node);

    protected override void ResetOffset10To50Crc()
    {
      _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// The CRC covers every offset byte written to the lower bank since the last reset and is
    /// stored at that bank's offset CRC address.
    /// </summary>
    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
      byte checkSum = Calculate8BitPolynomialCrcWithInversedOutput(
          _calculateOffset10To50Crc.ToArray());

      UnlockMemoryBank(Offset10To50Bank, node);
      WriteMemoryBank(Offset10To50Bank,
                      OffsetCrcAddress,
                      new[]
                      {
                        checkSum
                      },
                      node);
      LockMemoryBank(Offset10To50Bank, node);
    }

    protected override void RequestBank26Byte(NetworkNode node) =>
        ReadMemoryBank(Offset60To100Bank,
                       OffsetCrcAddress,
                       1,
                       Offset60To100ByteRead,
                       node);

    protected override void ResetOffset60To100Crc()
    {
      _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Same as WriteOffset10To50Crc, but for the upper bank and its own byte list.
    /// </summary>
    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
      byte checkSum = Calculate8BitPolynomialCrcWithInversedOutput(
          _calculateOffset60To100Crc.ToArray());

      UnlockMemoryBank(Offset60To100Bank, node);
      WriteMemoryBank(Offset60To100Bank,
                      OffsetCrcAddress,
                      new[]
                      {
                        checkSum
                      },
                      node);
      LockMemoryBank(Offset60To100Bank, node);
    }

    /// <summary>
    /// Splits a 16-bit value high byte first: 0x1234 becomes {0x12, 0x34}, matching how the read
    /// handlers rebuild values.
    /// </summary>
    private static byte[] WriteData(ushort data)
    {
      var value = new byte[2];
      value[1] = (byte)(data & ByteMask);
      value[0] = (byte)(data >> ByteShift & ByteMask);

      return value;
    }

    /// <summary>
    /// Encodes five offsets into 10 bytes, high byte first, and writes them without unlocking, so
    /// callers must have unlocked the bank already.
    /// </summary>
    private void WriteOffset(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
      // Every value in the array is range-checked, not just the first five; one out-of-range value
      // throws before any bytes are added to a CRC list or written.
      if (data.Any(value => value > MaximumOffsetValue || value < MinimumOffsetValue))
      {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ry(11971), StringTable.ry(11992)));
      }

      var bytes = new byte[OffsetBlockLength];
      // Only data[0] to data[4] are encoded, and a shorter array throws IndexOutOfRangeException.
      // Negative values keep their two's-complement bytes: −2 gives 0xFF, 0xFE.
      for (var i = 0; i < OffsetValueCount; i++)
      {
        bytes[2 * i] = (byte)(data[i] >> ByteShift & ByteMask);
        bytes[2 * i + 1] = (byte)(data[i] & ByteMask);
      }

      // Bytes are added to the CRC list of the bank they go to; any other bank number adds them to
      // neither list.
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

    /// <summary>
    /// Decodes 20 bytes into ten big-endian values and tags entry i with percent i × 10 + 10, so i
    /// 0 gives 10 and i 9 gives 100; the message must hold at least 20 bytes.
    /// </summary>
    private void PwmRuntimeConfiguration(CommunicationMessage message)
    {
      var index = 0;
      var dutyCycles = new List<DutyCycleEntry>();
      for (var i = 0; i < DutyCycleCount; i++)
      {
        var value = (ushort)((message.Data[index] << ByteShift) + message.Data[1 + index]);
        dutyCycles.Add(new DutyCycleEntry((byte)(i * PercentStep + PercentStep)) { vi = value });
        index += 2;
      }

      en(dutyCycles);
    }

    private void PwmOffsets10PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 10);
      en(CodedLightPwm.PwmOffsets10Percent, offsets);
    }

    private void PwmOffsets20PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 20);
      en(CodedLightPwm.PwmOffsets20Percent, offsets);
    }

    private void PwmOffsets30PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 30);
      en(CodedLightPwm.PwmOffsets30Percent, offsets);
    }

    private void PwmOffsets40PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 40);
      en(CodedLightPwm.PwmOffsets40Percent, offsets);
    }

    private void PwmOffsets50PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 50);
      en(CodedLightPwm.PwmOffsets50Percent, offsets);
    }

    private void PwmOffsets60PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 60);
      en(CodedLightPwm.PwmOffsets60Percent, offsets);
    }

    private void PwmOffsets70PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 70);
      en(CodedLightPwm.PwmOffsets70Percent, offsets);
    }

    private void PwmOffsets80PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 80);
      en(CodedLightPwm.PwmOffsets80Percent, offsets);
    }

    private void PwmOffsets90PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 90);
      en(CodedLightPwm.PwmOffsets90Percent, offsets);
    }

    private void PwmOffsets100PercentRead(CommunicationMessage message)
    {
      var offsets = ReadOffset(message, 100);
      en(CodedLightPwm.PwmOffsets100Percent, offsets);
    }

    /// <summary>
    /// Mirrors WriteOffset's layout: five 10-byte blocks at offsets 0, 10, 20, 30 and 40 of the
    /// 50-byte response.
    /// </summary>
    private PwmOffsetSet ReadOffset(CommunicationMessage message, int percent)
    {
      return new PwmOffsetSet((byte)percent)
      {
        vk = ReadOffsetValues(message, 0),
        vl = ReadOffsetValues(message, 10),
        vm = ReadOffsetValues(message, 20),
        vn = ReadOffsetValues(message, 30),
        vo = ReadOffsetValues(message, 40)
      };
    }

    /// <summary>
    /// Rebuilds five signed values from big-endian pairs starting at index; the short cast restores
    /// negatives, e.g. 0xFF, 0xFE → 65534 → −2. index is a by-value parameter, so advancing it
    /// leaves the caller's value unchanged.
    /// </summary>
    private short[] ReadOffsetValues(CommunicationMessage message, int index)
    {
      var value = new short[OffsetValueCount];
      for (var i = 0; i < OffsetValueCount; i++)
      {
        value[i] = (short)((message.Data[index] << ByteShift) + message.Data[index + 1]);
        index += 2;
      }

      return value;
    }

    /// <summary>
    /// Decodes the same way as ConfigurationWordRead; only the method the value is passed to
    /// differs.
    /// </summary>
    private void ConfigurationShortRead(CommunicationMessage message)
    {
      var data = (ushort)((message.Data[0] << ByteShift) + message.Data[1]);
      en(data);
    }

    private void ConfigurationWordRead(CommunicationMessage message)
    {
      var data = (ushort)((message.Data[0] << ByteShift) + message.Data[1]);
      eo(data);
    }

    /// <summary>
    /// The single-byte handlers pass the raw CRC byte on without decoding.
    /// </summary>
    private void ConfigurationByteRead(CommunicationMessage message) =>
            en(message.Data[0]);

    private void Offset10To50ByteRead(CommunicationMessage message) =>
            eo(message.Data[0]);

    private void Offset60To100ByteRead(CommunicationMessage message) =>
            ep(message.Data[0]);
}
