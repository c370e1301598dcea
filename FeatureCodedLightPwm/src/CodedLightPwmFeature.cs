/*
 * Reads and writes PWM duty cycles, per-percent offset sets, configuration words and CRC bytes in
 * three device memory banks, using the unlock, write, lock and read primitives of
 * MemoryBankFeature. Each write is wrapped in UnlockMemoryBank and LockMemoryBank on its bank.
 * Each written payload is also appended to one of three byte lists, so a later CRC write covers
 * exactly the bytes written since that list was last reset. Reads are callback-based:
 * ReadMemoryBank gets a handler that rebuilds values from message.Data and passes them to cn, co
 * or cp. Every two-byte value is stored with the shifted part first and the masked part second,
 * and the parse helpers reverse that layout.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// The CRC lists are inherited fields that the reset methods replace with new lists. The working
/// order is: reset a list, perform the writes, then write that list's CRC. Bytes written before a
/// reset are not covered.
/// </summary>
internal class CodedLightPwmFeature : MemoryBankFeature
{
    /// <summary>
    /// Lists every bank this class touches; each unlock, write, lock and read below targets one of
    /// these three.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantLookup.ih(24),
            (ushort)ConstantLookup.ih(25),
            (ushort)ConstantLookup.ih(26)
        };
    }
    /// <summary>
    /// Writes every duty-cycle entry into bank ih(24) inside a single unlock/lock pair, one
    /// two-byte word per entry.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.ih(24), node);
        foreach (var dutyCycle in dutyCycles)
        {
            byte[] data = ToWordBytes(dutyCycle.lm);
            // The slot address comes from ll: ll / ih(4) - ih(1) gives the slot index, which is
            // scaled by the word stride ih(12) and added to the base ih(15). Integer division
            // drops any remainder, so ll values that are not multiples of ih(4) share a slot.
            byte address = (byte)(ConstantLookup.ih(15) + (dutyCycle.ll / ConstantLookup.ih(4) - ConstantLookup.ih(1)) * ConstantLookup.ih(12));
            // The bytes go into the configuration CRC list in write order, so
            // WriteConfigurationCrc covers them together with the configuration words.
            _calculateConfigurationCrc.AddRange(data);
            WriteMemoryBank((ushort)ConstantLookup.ih(24), address, data, node);
        }
        LockMemoryBank((ushort)ConstantLookup.ih(24), node);
    }
    protected override void ReadDutyCycles(NetworkNode node)
    {
        // Reads ih(3) bytes from the same base ih(15) that the duty-cycle writes start at;
        // OnDutyCyclesRead decodes them.
        ReadMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(15), (byte)ConstantLookup.ih(3), OnDutyCyclesRead, node);
    }
    /// <summary>
    /// Writes every offset set to a single bank. Sets up to the ih(2) percent step go to ih(25);
    /// higher steps go to ih(26), which uses its own slot numbering.
    /// </summary>
    protected override void WritePwmOffsets(List<PwmOffsetSet> offsets, NetworkNode node)
    {
        byte memoryAddress = 0;
        // Only the last entry's ln selects the bank, and every set in the list then goes to that
        // bank. An empty list makes Last() throw InvalidOperationException before anything is
        // unlocked.
        if (offsets.Last().ln <= (byte)ConstantLookup.ih(2))
        {
            UnlockMemoryBank((ushort)ConstantLookup.ih(25), node);
            foreach (PwmOffsetSet offsetSet in offsets)
            {
                // Slot index ln / ih(4) - ih(1), scaled by a stride of ih(2) bytes from base
                // ih(15). The per-percent reads below use the same formula.
                memoryAddress = (byte)(ConstantLookup.ih(15) + (offsetSet.ln / ConstantLookup.ih(4) - ConstantLookup.ih(1)) * ConstantLookup.ih(2));
                // Each set's five arrays sit at fixed offsets from the slot address: lo at 0, lq
                // at ih(3), lp at ih(4), lr at ih(5), ls at ih(6). ParseOffsetSet reads them back
                // at the same offsets.
                WriteOffsets(offsetSet.lo, memoryAddress, (ushort)ConstantLookup.ih(25), node);
                WriteOffsets(offsetSet.lp, (byte)(memoryAddress + ConstantLookup.ih(4)), (ushort)ConstantLookup.ih(25), node);
                WriteOffsets(offsetSet.lq, (byte)(memoryAddress + ConstantLookup.ih(3)), (ushort)ConstantLookup.ih(25), node);
                WriteOffsets(offsetSet.lr, (byte)(memoryAddress + ConstantLookup.ih(5)), (ushort)ConstantLookup.ih(25), node);
                WriteOffsets(offsetSet.ls, (byte)(memoryAddress + ConstantLookup.ih(6)), (ushort)ConstantLookup.ih(25), node);
            }
            LockMemoryBank((ushort)ConstantLookup.ih(25), node);
            return;
        }
        UnlockMemoryBank((ushort)ConstantLookup.ih(26), node);
        // If WriteOffsets throws a range error here or in the first branch, the loop is left and
        // LockMemoryBank for this bank is not reached.
        foreach (PwmOffsetSet offset in offsets)
        {
            // Subtracting ih(17) instead of ih(1) renumbers the higher percent steps so their
            // slots also start at base ih(15) within bank ih(26).
            memoryAddress = (byte)(ConstantLookup.ih(15) + (offset.ln / ConstantLookup.ih(4) - ConstantLookup.ih(17)) * ConstantLookup.ih(2));
            WriteOffsets(offset.lo, memoryAddress, (ushort)ConstantLookup.ih(26), node);
            WriteOffsets(offset.lp, (byte)(memoryAddress + ConstantLookup.ih(4)), (ushort)ConstantLookup.ih(26), node);
            WriteOffsets(offset.lq, (byte)(memoryAddress + ConstantLookup.ih(3)), (ushort)ConstantLookup.ih(26), node);
            WriteOffsets(offset.lr, (byte)(memoryAddress + ConstantLookup.ih(5)), (ushort)ConstantLookup.ih(26), node);
            WriteOffsets(offset.ls, (byte)(memoryAddress + ConstantLookup.ih(6)), (ushort)ConstantLookup.ih(26), node);
        }
        LockMemoryBank((ushort)ConstantLookup.ih(26), node);
    }
    /// <summary>
    /// Reads one offset set of ih(2) bytes from bank ih(25). The callback is chosen by percent.
    /// </summary>
    protected override void ReadPwmOffsetsBank25(NetworkNode node, int percent)
    {
        byte i = (byte)ConstantLookup.ih(2);
        // Same address formula as WritePwmOffsets, and the read length equals the slot stride i,
        // so exactly one slot is fetched.
        byte memoryAddress = (byte)(ConstantLookup.ih(15) + (percent / ConstantLookup.ih(4) - ConstantLookup.ih(1)) * i);
        // A percent that matches none of the five steps starts no read and produces no callback.
        if (percent == ConstantLookup.ih(4))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(25), memoryAddress, i, OnPwmOffsets10PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(3))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(25), memoryAddress, i, OnPwmOffsets20PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(5))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(25), memoryAddress, i, OnPwmOffsets30PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(6))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(25), memoryAddress, i, OnPwmOffsets40PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(2))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(25), memoryAddress, i, OnPwmOffsets50PercentRead, node);
        }
    }
    /// <summary>
    /// Counterpart for bank ih(26), using the ih(17) slot offset that matches the write path.
    /// </summary>
    protected override void ReadPwmOffsetsBank26(NetworkNode node, int percent)
    {
        byte i = (byte)ConstantLookup.ih(2);
        byte memoryAddress = (byte)(ConstantLookup.ih(15) + (percent / ConstantLookup.ih(4) - ConstantLookup.ih(17)) * i);
        // As in the bank ih(25) reader, an unmatched percent is silently ignored.
        if (percent == ConstantLookup.ih(8))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(26), memoryAddress, i, OnPwmOffsets60PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(7))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(26), memoryAddress, i, OnPwmOffsets70PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(9))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(26), memoryAddress, i, OnPwmOffsets80PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(10))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(26), memoryAddress, i, OnPwmOffsets90PercentRead, node);
        }
        else if (percent == ConstantLookup.ih(11))
        {
            ReadMemoryBank((ushort)ConstantLookup.ih(26), memoryAddress, i, OnPwmOffsets100PercentRead, node);
        }
    }
    /// <summary>
    /// Stores one configuration word at address ih(27) of bank ih(24). Its bytes join the
    /// configuration CRC list before the write.
    /// </summary>
    protected override void ProcessConfigurationWord(ushort data, NetworkNode node)
    {
        byte[] configurationAddress = ToWordBytes(data);
        _calculateConfigurationCrc.AddRange(configurationAddress);
        UnlockMemoryBank((ushort)ConstantLookup.ih(24), node);
        WriteMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(27), configurationAddress, node);
        LockMemoryBank((ushort)ConstantLookup.ih(24), node);
    }
    protected override void ReadConfigurationBlock(NetworkNode node)
    {
        // Reads ih(12) bytes at ih(27), the address ProcessConfigurationWord writes, and decodes
        // them in OnConfigurationBlockRead.
        ReadMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(27), (byte)ConstantLookup.ih(12), OnConfigurationBlockRead, node);
    }
    /// <summary>
    /// Same steps as ProcessConfigurationWord, but the word goes to address ih(28).
    /// </summary>
    protected override void ProcessConfigurationBlock(ushort data, NetworkNode node)
    {
        byte[] configurationAddress = ToWordBytes(data);
        _calculateConfigurationCrc.AddRange(configurationAddress);
        UnlockMemoryBank((ushort)ConstantLookup.ih(24), node);
        WriteMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(28), configurationAddress, node);
        LockMemoryBank((ushort)ConstantLookup.ih(24), node);
    }
    protected override void ReadDeviceIdentifier(NetworkNode node)
    {
        // Reads back the ih(12) bytes at ih(28), the address ProcessConfigurationBlock writes.
        ReadMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(28), (byte)ConstantLookup.ih(12), OnDeviceIdentifierRead, node);
    }
    protected override void ReadDeviceStatus(NetworkNode node)
    {
        // Reads the single byte at ih(29), the location where WriteConfigurationCrc stores its
        // CRC.
        ReadMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(29), (byte)ConstantLookup.ih(1), OnDeviceStatusRead, node);
    }
    /// <summary>
    /// Starts a new list, so the next CRC covers only writes made after this call.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        _calculateConfigurationCrc = new List<byte>();
    }
    /// <summary>
    /// Computes an 8-bit CRC over all bytes collected since the last reset and writes it as a
    /// one-byte payload at ih(29) of bank ih(24). An empty list still produces and writes a CRC
    /// value.
    /// </summary>
    protected override void WriteConfigurationCrc(NetworkNode node)
    {
        byte address = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
        UnlockMemoryBank((ushort)ConstantLookup.ih(24), node);
        byte[] crc = new byte[ConstantLookup.ih(1)];
        crc[ConstantLookup.ih(0)] = address;
        WriteMemoryBank((ushort)ConstantLookup.ih(24), (byte)ConstantLookup.ih(29), crc, node);
        LockMemoryBank((ushort)ConstantLookup.ih(24), node);
    }
    protected override void ReadOffset10To50Crc(NetworkNode node)
    {
        // Reads the one CRC byte stored at ih(30) in bank ih(25); the matching write is
        // WriteOffset10To50Crc.
        ReadMemoryBank((ushort)ConstantLookup.ih(25), (byte)ConstantLookup.ih(30), (byte)ConstantLookup.ih(1), OnOffset10To50CrcRead, node);
    }
    /// <summary>
    /// Clears the CRC list fed by WriteOffsets for bank ih(25).
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }
    /// <summary>
    /// Stores the CRC of every offset byte written to bank ih(25) since the last reset, at address
    /// ih(30).
    /// </summary>
    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        byte address = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
        UnlockMemoryBank((ushort)ConstantLookup.ih(25), node);
        byte[] crc = new byte[ConstantLookup.ih(1)];
        crc[ConstantLookup.ih(0)] = address;
        WriteMemoryBank((ushort)ConstantLookup.ih(25), (byte)ConstantLookup.ih(30), crc, node);
        LockMemoryBank((ushort)ConstantLookup.ih(25), node);
    }
    protected override void ReadOffset60To100Crc(NetworkNode node)
    {
        // Reads the one CRC byte at ih(30) in bank ih(26).
        ReadMemoryBank((ushort)ConstantLookup.ih(26), (byte)ConstantLookup.ih(30), (byte)ConstantLookup.ih(1), OnOffset60To100CrcRead, node);
    }
    /// <summary>
    /// Clears the CRC list fed by WriteOffsets for bank ih(26).
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }
    /// <summary>
    /// Stores the CRC of the offset bytes written to bank ih(26) since the last reset, at ih(30) of
    /// that bank.
    /// </summary>
    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        byte address = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
        UnlockMemoryBank((ushort)ConstantLookup.ih(26), node);
        byte[] crc = new byte[ConstantLookup.ih(1)];
        crc[ConstantLookup.ih(0)] = address;
        WriteMemoryBank((ushort)ConstantLookup.ih(26), (byte)ConstantLookup.ih(30), crc, node);
        LockMemoryBank((ushort)ConstantLookup.ih(26), node);
    }
    /// <summary>
    /// Splits a ushort into a two-part array. Index ih(0) holds the part shifted by ih(19) and
    /// index ih(1) holds the masked low part, the order the read handlers recombine.
    /// </summary>
    private static byte[] ToWordBytes(ushort data)
    {
        byte[] bytes = new byte[ConstantLookup.ih(12)];
        bytes[ConstantLookup.ih(1)] = (byte)(data & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(0)] = (byte)(data >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        return bytes;
    }
    /// <summary>
    /// Validates one offset array, packs five of its values into an ih(4)-byte buffer, records the
    /// buffer for the bank's CRC and writes it. Unlocking and locking are left to the caller.
    /// </summary>
    private void WriteOffsets(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // The whole array is rejected before any packing, CRC update or write happens. It fails if
        // any value is below ih(33), or above ih(32) when ih(1) is nonzero.
        if (data.Any(value => value <= ConstantLookup.ih(32) ? value < ConstantLookup.ih(33) : ConstantLookup.ih(1) != 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorCodes.id(31680), ErrorCodes.id(31673)));
        }
        // Each of the five values becomes a shifted part followed by a masked low part, so value j
        // occupies two adjacent buffer positions.
        byte[] bytes = new byte[ConstantLookup.ih(4)];
        bytes[ConstantLookup.ih(0)] = (byte)(data[ConstantLookup.ih(0)] >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(1)] = (byte)(data[ConstantLookup.ih(0)] & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(12)] = (byte)(data[ConstantLookup.ih(1)] >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(14)] = (byte)(data[ConstantLookup.ih(1)] & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(15)] = (byte)(data[ConstantLookup.ih(12)] >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(13)] = (byte)(data[ConstantLookup.ih(12)] & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(17)] = (byte)(data[ConstantLookup.ih(14)] >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(18)] = (byte)(data[ConstantLookup.ih(14)] & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(19)] = (byte)(data[ConstantLookup.ih(15)] >> ConstantLookup.ih(19) & ConstantLookup.ih(31));
        bytes[ConstantLookup.ih(20)] = (byte)(data[ConstantLookup.ih(15)] & ConstantLookup.ih(31));
        // The bank number picks the CRC list. A bank other than ih(25) or ih(26) is still written
        // but feeds neither list.
        if (memoryBank == ConstantLookup.ih(25))
        {
            _calculateOffset10To50Crc.AddRange(bytes);
        }
        if (memoryBank == ConstantLookup.ih(26))
        {
            _calculateOffset60To100Crc.AddRange(bytes);
        }
        WriteMemoryBank(memoryBank, address, bytes, node);
    }
    /// <summary>
    /// Rebuilds ih(4) duty-cycle entries from the reply. Each value is two bytes, and the read
    /// position advances by ih(12) per entry.
    /// </summary>
    private void OnDutyCyclesRead(CommunicationMessage message)
    {
        List<DutyCycleEntry> dutyCycles = new List<DutyCycleEntry>();
        int dataIndex = ConstantLookup.ih(0);
        int count = ConstantLookup.ih(4);
        for (int dutyCycle = ConstantLookup.ih(0); dutyCycle < count; dutyCycle += ConstantLookup.ih(1))
        {
            ushort value = (ushort)((message.Data[dataIndex] << ConstantLookup.ih(19)) + message.Data[ConstantLookup.ih(1) + dataIndex]);
            // Slot k is built with (k + 1) * ih(4) as its constructor argument, and the decoded
            // word is assigned to lm, the field that the write path serializes.
            dutyCycles.Add(new DutyCycleEntry((byte)(dutyCycle * ConstantLookup.ih(4) + ConstantLookup.ih(4))) { lm = value });
            dataIndex += ConstantLookup.ih(12);
        }
        cn(dutyCycles);
    }
    private void OnPwmOffsets10PercentRead(CommunicationMessage message)
    {
        // Each handler parses with its own fixed percent step and reports under the matching
        // FeatureSet key. Apart from those two values, the ten handlers are identical.
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(4));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, items);
    }
    private void OnPwmOffsets20PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(3));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, items);
    }
    private void OnPwmOffsets30PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(5));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, items);
    }
    private void OnPwmOffsets40PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(6));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, items);
    }
    private void OnPwmOffsets50PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(2));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, items);
    }
    private void OnPwmOffsets60PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(8));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, items);
    }
    private void OnPwmOffsets70PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(7));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, items);
    }
    private void OnPwmOffsets80PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(9));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, items);
    }
    private void OnPwmOffsets90PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(10));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, items);
    }
    private void OnPwmOffsets100PercentRead(CommunicationMessage message)
    {
        PwmOffsetSet items = ParseOffsetSet(message, ConstantLookup.ih(11));
        cn(Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, items);
    }
    /// <summary>
    /// Reads five offset arrays from fixed positions in one reply. The positions match the ones
    /// WritePwmOffsets writes each array to.
    /// </summary>
    private PwmOffsetSet ParseOffsetSet(CommunicationMessage message, int percent)
    {
        int index = ConstantLookup.ih(0);
        short[] itemsMinimum = ParseOffsets(message, index);
        short[] itemsComfort = ParseOffsets(message, index + ConstantLookup.ih(3));
        short[] itemsFine = ParseOffsets(message, index + ConstantLookup.ih(5));
        short[] itemsHighest = ParseOffsets(message, index + ConstantLookup.ih(6));
        // The array at ih(4) is assigned to lp and the one at ih(3) to lq, mirroring the write
        // offsets, not the order of the parse calls.
        short[] itemsAverage = ParseOffsets(message, index + ConstantLookup.ih(4));
        return new PwmOffsetSet((byte)percent)
        {
            lo = itemsMinimum,
            lp = itemsAverage,
            lq = itemsComfort,
            lr = itemsFine,
            ls = itemsHighest
        };
    }
    /// <summary>
    /// Decodes ih(13) signed values starting at index. Each is the shifted first byte plus the
    /// second byte, and the position advances by ih(12) per value.
    /// </summary>
    private short[] ParseOffsets(CommunicationMessage message, int index)
    {
        int dataIndex = index;
        short[] offsets = new short[ConstantLookup.ih(13)];
        for (int i = ConstantLookup.ih(0); i < ConstantLookup.ih(13); i += ConstantLookup.ih(1))
        {
            // The sum is cast to short, so a first byte with its top bit set yields a negative
            // offset, undoing the sign loss in WriteOffsets' byte packing.
            offsets[i] = (short)((message.Data[dataIndex] << ConstantLookup.ih(19)) + message.Data[dataIndex + ConstantLookup.ih(1)]);
            dataIndex += ConstantLookup.ih(12);
        }
        return offsets;
    }
    private void OnDeviceIdentifierRead(CommunicationMessage message)
    {
        // Recombines the first two reply bytes in ToWordBytes order and passes the word to cn.
        ushort wait = (ushort)((message.Data[ConstantLookup.ih(0)] << ConstantLookup.ih(19)) + message.Data[ConstantLookup.ih(1)]);
        cn(wait);
    }
    private void OnConfigurationBlockRead(CommunicationMessage message)
    {
        // Same two-byte decode as OnDeviceIdentifierRead, but the word is passed to co.
        ushort wait = (ushort)((message.Data[ConstantLookup.ih(0)] << ConstantLookup.ih(19)) + message.Data[ConstantLookup.ih(1)]);
        co(wait);
    }
    private void OnDeviceStatusRead(CommunicationMessage message)
    {
        // Passes only the first reply byte on to cn.
        cn(message.Data[ConstantLookup.ih(0)]);
    }
    private void OnOffset10To50CrcRead(CommunicationMessage message)
    {
        // The single CRC byte for bank ih(25) goes to co.
        co(message.Data[ConstantLookup.ih(0)]);
    }
    private void OnOffset60To100CrcRead(CommunicationMessage message)
    {
        // The single CRC byte for bank ih(26) goes to cp.
        cp(message.Data[ConstantLookup.ih(0)]);
    }
}
