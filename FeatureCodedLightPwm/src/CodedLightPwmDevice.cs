/*
 * Reads and writes values in three device memory banks, whose ids come from ConfigTable entries
 * 24, 25 and 26. Bank 24 holds a duty-cycle table, two single 16-bit values and a one-byte
 * checksum. Banks 25 and 26 each hold blocks of five 16-bit arrays per OffsetSet, plus their own
 * checksum byte. Every write sits between an unlock and a lock of the same bank, and its bytes are
 * also appended to that bank's CRC buffer, so a caller resets the buffer, performs the writes,
 * then calls the matching CRC method. Reads pass a callback that rebuilds each value with the
 * first byte as the high part and hands the result to en, eo or ep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// The three CRC buffers are replaced only by the reset methods and only appended to by the write
/// paths, so each checksum covers exactly the bytes written since its reset, in write order.
/// </summary>
internal class CodedLightPwmDevice : MemoryBankDevice
{
    #region Public

    /// <summary>
    /// Bank 24 takes the duty cycles and single values. Banks 25 and 26 take the OffsetSet blocks,
    /// split by vj in __nbd7333b06d436e7cae2560e0.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConfigTable.sb(24),
            (ushort)ConfigTable.sb(25),
            (ushort)ConfigTable.sb(26)
        };
    }

    #endregion

    #region Protected

    /// <summary>
    /// Writes every duty cycle inside one unlock/lock pair on bank 24, each as two bytes from
    /// GetBin16. The bytes go into the configuration CRC buffer in list order, so reordering the
    /// list changes the stored checksum.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(List<DutyCycle> dutyCycles, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConfigTable.sb(24), node);

        foreach (var dutyCycle in dutyCycles)
        {
            var bin16 = GetBin16(dutyCycle.vi);
            // Integer division, then truncation to a byte: vh values with the same quotient by
            // sb(4) compute the same slot and are written to the same address.
            var address = (byte)(ConfigTable.sb(15) + (dutyCycle.vh / ConfigTable.sb(4) - ConfigTable.sb(1)) * ConfigTable.sb(12));

            // Appended before the write, so the buffer mirrors the bytes sent, in order, for the
            // CRC that __n31f3e944208936b5ff53cfaf later computes.
            _calculateConfigurationCrc.AddRange(bin16);

            WriteMemoryBank((ushort)ConfigTable.sb(24), address, bin16, node);
        }

        LockMemoryBank((ushort)ConfigTable.sb(24), node);
    }

    /// <summary>
    /// Reads the duty-cycle area from its start address sb(15) as one block of sb(3) bytes, which
    /// OnMessagePwmDutyCycle splits into sb(4) values.
    /// </summary>
    protected override void __n42a0be5f7b8fe531de3052a9(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(15), (byte)ConfigTable.sb(3),
            OnMessagePwmDutyCycle, node);
    }

    protected override void __nbd7333b06d436e7cae2560e0(List<OffsetSet> offsets, NetworkNode node)
    {
        // The bank for the whole list is chosen from the last element alone. An empty list makes
        // Last() throw InvalidOperationException before any unlock.
        var limit = (byte)ConfigTable.sb(2);

        if (offsets.Last().vj <= limit)
        {
            // Every set in the list goes to bank 25 with slot base sb(1), even sets whose vj
            // exceeds the limit; only the last one is tested.
            UnlockMemoryBank((ushort)ConfigTable.sb(25), node);

            foreach (var offset in offsets)
            {
                // Each block is sb(2) bytes long. The read in __nd3bff2f46df9d97c71c9e1e2 uses the
                // same formula, so a set written here is read back from the same address.
                var address = (byte)(ConfigTable.sb(15) + (offset.vj / ConfigTable.sb(4) - ConfigTable.sb(1)) * ConfigTable.sb(2));

                // The five arrays go at address plus 0, sb(4), sb(3), sb(5) and sb(6), the offsets
                // ExtractValueFromRespond reads them from. An array failing the range check throws
                // here, after earlier blocks were written and without reaching the lock call
                // below.
                WriteBin16Array(offset.vk, address, (ushort)ConfigTable.sb(25), node);
                WriteBin16Array(offset.vl, (byte)(address + ConfigTable.sb(4)), (ushort)ConfigTable.sb(25), node);
                WriteBin16Array(offset.vm, (byte)(address + ConfigTable.sb(3)), (ushort)ConfigTable.sb(25), node);
                WriteBin16Array(offset.vn, (byte)(address + ConfigTable.sb(5)), (ushort)ConfigTable.sb(25), node);
                WriteBin16Array(offset.vo, (byte)(address + ConfigTable.sb(6)), (ushort)ConfigTable.sb(25), node);
            }

            LockMemoryBank((ushort)ConfigTable.sb(25), node);
            return;
        }

        // Reached when the last set's vj is above sb(2). Every set then goes to bank 26.
        UnlockMemoryBank((ushort)ConfigTable.sb(26), node);

        foreach (var offset in offsets)
        {
            // Same block layout as bank 25 but with slot base sb(17), matching the read address in
            // __n42dc869db5c3559c5d8cc69d.
            var address = (byte)(ConfigTable.sb(15) + (offset.vj / ConfigTable.sb(4) - ConfigTable.sb(17)) * ConfigTable.sb(2));

            WriteBin16Array(offset.vk, address, (ushort)ConfigTable.sb(26), node);
            WriteBin16Array(offset.vl, (byte)(address + ConfigTable.sb(4)), (ushort)ConfigTable.sb(26), node);
            WriteBin16Array(offset.vm, (byte)(address + ConfigTable.sb(3)), (ushort)ConfigTable.sb(26), node);
            WriteBin16Array(offset.vn, (byte)(address + ConfigTable.sb(5)), (ushort)ConfigTable.sb(26), node);
            WriteBin16Array(offset.vo, (byte)(address + ConfigTable.sb(6)), (ushort)ConfigTable.sb(26), node);
        }

        LockMemoryBank((ushort)ConfigTable.sb(26), node);
    }

    /// <summary>
    /// Reads one sb(2)-byte block from bank 25 at the write-side address for that percent. Only the
    /// five values matched below start a read, each with its own decoding callback; any other
    /// percent returns without reading.
    /// </summary>
    protected override void __nd3bff2f46df9d97c71c9e1e2(NetworkNode node, int percent)
    {
        var length = (byte)ConfigTable.sb(2);
        var address = (byte)(ConfigTable.sb(15) + (percent / ConfigTable.sb(4) - ConfigTable.sb(1)) * length);

        if (percent == ConfigTable.sb(4))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(25), address, length, OnMessageCodedLightPwmOffset10Percent, node);
        }
        else if (percent == ConfigTable.sb(3))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(25), address, length, OnMessageCodedLightPwmOffset20Percent, node);
        }
        else if (percent == ConfigTable.sb(5))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(25), address, length, OnMessageCodedLightPwmOffset30Percent, node);
        }
        else if (percent == ConfigTable.sb(6))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(25), address, length, OnMessageCodedLightPwmOffset40Percent, node);
        }
        else if (percent == ConfigTable.sb(2))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(25), address, length, OnMessageCodedLightPwmOffset50Percent, node);
        }
    }

    /// <summary>
    /// Bank-26 counterpart of the method above: slot base sb(17) and five different percent values.
    /// An unmatched percent again reads nothing.
    /// </summary>
    protected override void __n42dc869db5c3559c5d8cc69d(NetworkNode node, int percent)
    {
        var length = (byte)ConfigTable.sb(2);
        var address = (byte)(ConfigTable.sb(15) + (percent / ConfigTable.sb(4) - ConfigTable.sb(17)) * length);

        if (percent == ConfigTable.sb(8))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(26), address, length, OnMessageCodedLightPwmOffset60Percent, node);
        }
        else if (percent == ConfigTable.sb(7))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(26), address, length, OnMessageCodedLightPwmOffset70Percent, node);
        }
        else if (percent == ConfigTable.sb(9))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(26), address, length, OnMessageCodedLightPwmOffset80Percent, node);
        }
        else if (percent == ConfigTable.sb(10))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(26), address, length, OnMessageCodedLightPwmOffset90Percent, node);
        }
        else if (percent == ConfigTable.sb(11))
        {
            ReadMemoryBank((ushort)ConfigTable.sb(26), address, length, OnMessageCodedLightPwmOffset100Percent, node);
        }
    }

    /// <summary>
    /// Stores one value at sb(27) of bank 24 and adds its bytes to the configuration CRC buffer.
    /// __n50a0f223bb57b1cd177bbcc7 reads it back for eo.
    /// </summary>
    protected override void __n216a6bbd2653609466e44d1a(ushort data, NetworkNode node)
    {
        var bin16 = GetBin16(data);

        _calculateConfigurationCrc.AddRange(bin16);

        UnlockMemoryBank((ushort)ConfigTable.sb(24), node);
        WriteMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(27), bin16, node);
        LockMemoryBank((ushort)ConfigTable.sb(24), node);
    }

    protected override void __n50a0f223bb57b1cd177bbcc7(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(27), (byte)ConfigTable.sb(12),
            OnMessageCodedLightPwmOffset, node);
    }

    /// <summary>
    /// Same as the write at sb(27), but at sb(28). __na6e6d93557fd8f8dac766a7b reads this one back
    /// for en.
    /// </summary>
    protected override void __naa52cd823b66ae2f51565341(ushort data, NetworkNode node)
    {
        var bin16 = GetBin16(data);

        _calculateConfigurationCrc.AddRange(bin16);

        UnlockMemoryBank((ushort)ConfigTable.sb(24), node);
        WriteMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(28), bin16, node);
        LockMemoryBank((ushort)ConfigTable.sb(24), node);
    }

    protected override void __na6e6d93557fd8f8dac766a7b(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(28), (byte)ConfigTable.sb(12),
            OnMessageTemperatureOffset, node);
    }

    protected override void __nbc4142b606ddbf000b649052(NetworkNode node)
    {
        // Reads the single byte at sb(29) of bank 24, the location __n31f3e944208936b5ff53cfaf
        // writes the configuration CRC to.
        ReadMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(29), (byte)ConfigTable.sb(1),
            OnResponseConfigurationFlag, node);
    }

    #endregion

    #region Private
    
    /// <summary>
    /// Splits a value into a sb(12)-byte array: the part shifted right by sb(19) and masked by
    /// sb(31) goes first, the masked low part second. Every decoder in this class rebuilds the
    /// value by shifting the first byte left by sb(19) and adding the second.
    /// </summary>
    private byte[] GetBin16(ushort data)
    {
        var bin16 = new byte[ConfigTable.sb(12)];

        bin16[ConfigTable.sb(0)] = (byte)(data >> ConfigTable.sb(19) & ConfigTable.sb(31));
        bin16[ConfigTable.sb(1)] = (byte)(data & ConfigTable.sb(31));

        return bin16;
    }

    private void WriteBin16Array(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // Every element is range-checked, including any past the first sb(13), which the packing
        // loop ignores. Fewer than sb(13) elements passes this check but makes data[i] throw
        // IndexOutOfRangeException below.
        if (data.Any((value) => value > ConfigTable.sb(32) || value < ConfigTable.sb(33)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(data), cf.ry(31491)));
        }

        var bin16 = new byte[ConfigTable.sb(4)];

        for (int i = ConfigTable.sb(0); i < ConfigTable.sb(13); i++)
        {
            // The short is promoted to int and shifted arithmetically, so a negative value keeps
            // its sign bits until the mask with sb(31) cuts them off.
            bin16[i * ConfigTable.sb(12)] = (byte)(data[i] >> ConfigTable.sb(19) & ConfigTable.sb(31));

            bin16[i * ConfigTable.sb(12) + ConfigTable.sb(1)] = (byte)(data[i] & ConfigTable.sb(31));
        }

        // Bytes join the CRC buffer of the bank they are written to. Any other bank id adds them
        // to neither buffer.
        if (memoryBank == ConfigTable.sb(25))
        {
            _calculateOffset10To50Crc.AddRange(bin16);
        }
        if (memoryBank == ConfigTable.sb(26))
        {
            _calculateOffset60To100Crc.AddRange(bin16);
        }
        WriteMemoryBank(memoryBank, address, bin16, node);
    }

    /// <summary>
    /// Decodes sb(4) two-byte values at steps of sb(12) and gives slot i the constructor argument i
    /// * sb(4) + sb(4). The whole list is passed to en at once; a reply shorter than the read
    /// length throws IndexOutOfRangeException.
    /// </summary>
    private void OnMessagePwmDutyCycle(CommunicationMessage message)
    {
        var index = ConfigTable.sb(0);
        var count = ConfigTable.sb(4);
        var values = new List<DutyCycle>();

        for (var i = ConfigTable.sb(0); i < count; i++)
        {
            var msg = (ushort)((message.Data[index] << ConfigTable.sb(19)) + message.Data[ConfigTable.sb(1) + index]);

            values.Add(new DutyCycle((byte)(i * ConfigTable.sb(4) + ConfigTable.sb(4)))
            {
                vi = msg
            });

            index += ConfigTable.sb(12);
        }

        en(values);
    }
    
    /// <summary>
    /// Each of the ten offset callbacks decodes its block with the percent value that selected it
    /// in the read dispatch and passes it to en under the matching FeatureSet key.
    /// </summary>
    private void OnMessageCodedLightPwmOffset10Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(4));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset20Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(3));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset30Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(5));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset40Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(6));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset50Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(2));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset60Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(8));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset70Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(7));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset80Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(9));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset90Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(10));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, offset);
    }

    private void OnMessageCodedLightPwmOffset100Percent(CommunicationMessage message)
    {
        var offset = ExtractValueFromRespond(message, ConfigTable.sb(11));

        en(Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, offset);
    }

    /// <summary>
    /// Reads the five arrays at index and at index plus sb(4), sb(3), sb(5) and sb(6), mirroring
    /// the write layout. The percent becomes the OffsetSet constructor argument, truncated to a
    /// byte.
    /// </summary>
    private OffsetSet ExtractValueFromRespond(CommunicationMessage message, int percent)
    {
        var index = ConfigTable.sb(0);
        var value = new OffsetSet((byte)percent)
        {
            vk = GetData(index, message),
            vl = GetData(index + ConfigTable.sb(4), message),
            vm = GetData(index + ConfigTable.sb(3), message),
            vn = GetData(index + ConfigTable.sb(5), message),
            vo = GetData(index + ConfigTable.sb(6), message)
        };
        return value;
    }

    /// <summary>
    /// Advances a local copy of index by sb(12) per value. The int sum is cast to short, which
    /// keeps its low 16 bits as a signed value.
    /// </summary>
    private short[] GetData(int index, CommunicationMessage message)
    {
        var result = new short[ConfigTable.sb(13)];

        for (int i = ConfigTable.sb(0); i < ConfigTable.sb(13); i++)
        {
            result[i] = (short)((message.Data[index] << ConfigTable.sb(19)) + message.Data[index + ConfigTable.sb(1)]);

            index += ConfigTable.sb(12);
        }

        return result;
    }

    private void OnMessageTemperatureOffset(CommunicationMessage message)
    {
        // Decodes the two bytes requested by __na6e6d93557fd8f8dac766a7b as an unsigned value.
        var offset = (ushort)((message.Data[ConfigTable.sb(0)] << ConfigTable.sb(19)) + message.Data[ConfigTable.sb(1)]);

        en(offset);
    }

    private void OnMessageCodedLightPwmOffset(CommunicationMessage message)
    {
        var offset = (ushort)((message.Data[ConfigTable.sb(0)] << ConfigTable.sb(19)) + message.Data[ConfigTable.sb(1)]);

        eo(offset);
    }

    /// <summary>
    /// Uses only the first byte, since __nbc4142b606ddbf000b649052 requests sb(1) byte.
    /// </summary>
    private void OnResponseConfigurationFlag(CommunicationMessage message)
    {
        en(message.Data[ConfigTable.sb(0)]);
    }

    private void OnResponseCodedLightPwmRefresh(CommunicationMessage message)
    {
        eo(message.Data[ConfigTable.sb(0)]);
    }

    private void OnResponseCodedLightPwmEnable(CommunicationMessage message)
    {
        ep(message.Data[ConfigTable.sb(0)]);
    }

    protected override void __n42bd1dde214cb91c1c829313(NetworkNode node)
    {
        // Reads the byte at sb(30) of bank 25, where __n71394a12a41de5bfdcc1a7e6 stores that
        // bank's CRC.
        ReadMemoryBank((ushort)ConfigTable.sb(25), (byte)ConfigTable.sb(30), (byte)ConfigTable.sb(1),
            OnResponseCodedLightPwmRefresh, node); 
    }

    protected override void __n8b9794607bbcacfe485db95b()
    {
        // Starts a new bank-25 checksum; WriteBin16Array only appends to this list.
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Computes an 8-bit CRC over all bytes appended since the last reset and writes it as one byte
    /// at sb(30) of bank 25. The buffer is not cleared here, so a second call without a reset
    /// stores a CRC covering the old bytes as well.
    /// </summary>
    protected override void __n71394a12a41de5bfdcc1a7e6(NetworkNode node)
    {
        var crc8 = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        {
            UnlockMemoryBank((ushort)ConfigTable.sb(25), node);

            var crc = new byte[ConfigTable.sb(1)];
            crc[ConfigTable.sb(0)] = crc8;
            WriteMemoryBank((ushort)ConfigTable.sb(25), (byte)ConfigTable.sb(30), crc, node);

            LockMemoryBank((ushort)ConfigTable.sb(25), node);
            
        }
    }

    protected override void __n5caa7590fe6c77b43b244ca8(NetworkNode node)
    {
        // Reads the byte at sb(30) of bank 26, where __n131650c50f7f051204527ec2 stores that
        // bank's CRC.
        ReadMemoryBank((ushort)ConfigTable.sb(26), (byte)ConfigTable.sb(30), (byte)ConfigTable.sb(1),
            OnResponseCodedLightPwmEnable, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725()
    {
        // Starts a new bank-26 checksum for the following offset writes.
        _calculateOffset60To100Crc = new List<byte>();
    }

    protected override void __n131650c50f7f051204527ec2(NetworkNode node)
    {
        // Same steps as the bank-25 CRC write, using the bank-26 buffer and bank.
        var crc8 = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        {
            UnlockMemoryBank(
                (ushort)ConfigTable.sb(26),
                node);
            var crc = new byte[ConfigTable.sb(1)];
            crc[ConfigTable.sb(0)] = crc8;
            WriteMemoryBank((ushort)ConfigTable.sb(26), (byte)ConfigTable.sb(30), crc, node);
            LockMemoryBank((ushort)ConfigTable.sb(26), node);
        }
    }

    protected override void __n02b12c6625d8eb937a299901()
    {
        // Starts a new configuration checksum; the duty-cycle write and both single-value writes
        // append to it.
        _calculateConfigurationCrc = new List<byte>();
    }

    protected override void __n31f3e944208936b5ff53cfaf(NetworkNode node)
    {
        // Writes the configuration CRC at sb(29) of bank 24, the byte that
        // __nbc4142b606ddbf000b649052 reads.
        var crc8 = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

        {
            UnlockMemoryBank((ushort)ConfigTable.sb(24), node);
            var crc = new byte[ConfigTable.sb(1)];
            crc[ConfigTable.sb(0)] = crc8;
            WriteMemoryBank((ushort)ConfigTable.sb(24), (byte)ConfigTable.sb(29), crc, node);
            LockMemoryBank((ushort)ConfigTable.sb(24), node);
        }
    }

    #endregion
}
