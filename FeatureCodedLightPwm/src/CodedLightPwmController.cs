/*
 * Configures a network node's PWM settings by writing and reading three memory banks. One bank
 * holds duty-cycle values, a command word, an offset word and a configuration CRC. The other two
 * hold per-percent offset tables, split into a lower group and an upper group. Every write runs
 * between an unlock and a lock of its bank, and the written bytes are also appended to one of
 * three CRC lists. A reset method starts each list afresh, and the matching commit method computes
 * an 8-bit polynomial CRC with inverted output over it and writes the result into that bank, so
 * the reset must come before the writes and the commit after them. Reads are asynchronous: each
 * read method picks a callback that decodes the reply's byte pairs and passes the result to en, eo
 * or ep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility.FeatureSet;
using Utility;

/// <summary>
/// Main feature class that implements the behavior of the Coded Light PWM Feature.
/// </summary>
class CodedLightPwmController : MemoryBankHandlerBase
{
    /// <summary>
    /// Lists the three bank ids that every read and write in this class addresses.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)ConfigTable.sb(24),
            (UInt16)ConfigTable.sb(25),
            (UInt16)ConfigTable.sb(26)
        };
    }

    /// <summary>
    /// Writes each entry's vi as a byte pair in bank sb(24) and adds those bytes to the
    /// configuration CRC list in list order, so reordering the entries changes the CRC. An empty
    /// list still unlocks and relocks the bank but writes nothing.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
        byte[] buffer;
        byte offset = 0;

        UnlockMemoryBank((UInt16)ConfigTable.sb(24), node);

        foreach (var cycle in dutyCycles)
        {
            buffer = ToBytes(cycle.vi);
            // The slot index comes from vh, and each slot is sb(12) bytes wide, the same length
            // ToBytes returns, so the slots sit back to back. The result is cast to byte, so an
            // index past the byte range wraps instead of failing.
            offset = (byte)(ConfigTable.sb(15) +
                            (cycle.vh / ConfigTable.sb(4) - ConfigTable.sb(1)) * ConfigTable.sb(12));

            _calculateConfigurationCrc.AddRange(buffer);
            WriteMemoryBank((UInt16)ConfigTable.sb(24), offset, buffer, node);
        }

        LockMemoryBank((UInt16)ConfigTable.sb(24), node);
    }

    /// <summary>
    /// Reads from the same base offset sb(15) that the duty-cycle write uses; OnDutyCycleConfigRead
    /// decodes the reply.
    /// </summary>
    protected override void ReadDutyCycleConfig(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(24),
            (byte)ConfigTable.sb(15),
            (byte)ConfigTable.sb(3),
            OnDutyCycleConfigRead, node);
    }

    /// <summary>
    /// Only the last entry's vj decides the bank, so every entry in one call goes to the same bank.
    /// An empty list makes Last() throw InvalidOperationException before any bank is unlocked.
    /// </summary>
    protected override void WriteOffsetBanks(List<OffsetEntry> offsets, NetworkNode node)
    {
        byte offset;
        byte lastPercentOfFirstBank = (byte)ConfigTable.sb(2);

        // Options 10 - 50
        if (offsets.Last().vj <= lastPercentOfFirstBank)
        {
            UnlockMemoryBank((UInt16)ConfigTable.sb(25), node);

            foreach (var entry in offsets)
            {
                // Each entry takes an sb(2)-byte slot, and its five arrays go at sub-offsets 0,
                // sb(4), sb(3), sb(5) and sb(6), the same layout ExtractOffsetEntry reads back.
                offset = (byte)(ConfigTable.sb(15) +
                                (entry.vj / ConfigTable.sb(4) - ConfigTable.sb(1)) * ConfigTable.sb(2));

                WriteOffsetValues(entry.vk, offset, (UInt16)ConfigTable.sb(25), node);
                WriteOffsetValues(entry.vl, (byte)(offset + ConfigTable.sb(4)), (UInt16)ConfigTable.sb(25), node);
                WriteOffsetValues(entry.vm, (byte)(offset + ConfigTable.sb(3)), (UInt16)ConfigTable.sb(25), node);
                WriteOffsetValues(entry.vn, (byte)(offset + ConfigTable.sb(5)), (UInt16)ConfigTable.sb(25), node);
                WriteOffsetValues(entry.vo, (byte)(offset + ConfigTable.sb(6)), (UInt16)ConfigTable.sb(25), node);
            }

            LockMemoryBank((UInt16)ConfigTable.sb(25), node);
            return;
        }

        // Options 60 - 100
        UnlockMemoryBank((UInt16)ConfigTable.sb(26), node);

        foreach (var entry in offsets)
        {
            // Same layout as the lower bank, but sb(17) is subtracted from the step index.
            // ReadOffsetBankByPercent uses the same formula, so a write and a later read of the
            // same percent address the same slot.
            offset = (byte)(ConfigTable.sb(15) +
                            (entry.vj / ConfigTable.sb(4) - ConfigTable.sb(17)) * ConfigTable.sb(2));

            WriteOffsetValues(entry.vk, offset, (UInt16)ConfigTable.sb(26), node);
            WriteOffsetValues(entry.vl, (byte)(offset + ConfigTable.sb(4)), (UInt16)ConfigTable.sb(26), node);
            WriteOffsetValues(entry.vm, (byte)(offset + ConfigTable.sb(3)), (UInt16)ConfigTable.sb(26), node);
            WriteOffsetValues(entry.vn, (byte)(offset + ConfigTable.sb(5)), (UInt16)ConfigTable.sb(26), node);
            WriteOffsetValues(entry.vo, (byte)(offset + ConfigTable.sb(6)), (UInt16)ConfigTable.sb(26), node);
        }

        LockMemoryBank((UInt16)ConfigTable.sb(26), node);
    }

    /// <summary>
    /// Reads one full sb(2)-byte entry from bank sb(25) at the offset the lower-bank write uses.
    /// The handler is chosen by exact percent, and a percent that matches no branch returns without
    /// sending a read.
    /// </summary>
    protected override void ReadPwmOffsetBank(NetworkNode node, int percent)
    {
        byte length = (byte)ConfigTable.sb(2);
        byte memoryBankOffset = (byte)(ConfigTable.sb(15) +
                                       (percent / ConfigTable.sb(4) - ConfigTable.sb(1)) * length);
        Action<CommunicationMessage> handler;

        if (percent > ConfigTable.sb(3))
        {
            if (percent == ConfigTable.sb(5))
                handler = OnOffset30PercentRead;
            else if (percent == ConfigTable.sb(6))
                handler = OnOffset40PercentRead;
            else if (percent == ConfigTable.sb(2))
                handler = OnOffset50PercentRead;
            else
                return;
        }
        else if (percent == ConfigTable.sb(4))
        {
            handler = OnOffset10PercentRead;
        }
        else if (percent == ConfigTable.sb(3))
        {
            handler = OnOffset20PercentRead;
        }
        else
        {
            return;
        }

        ReadMemoryBank((UInt16)ConfigTable.sb(25), memoryBankOffset, length, handler, node);
    }

    /// <summary>
    /// Works like ReadPwmOffsetBank, but for bank sb(26) and its percent values, using the
    /// sb(17)-based offset formula.
    /// </summary>
    protected override void ReadOffsetBankByPercent(NetworkNode node, int percent)
    {
        byte length = (byte)ConfigTable.sb(2);
        byte memoryBankOffset = (byte)(ConfigTable.sb(15) +
                                       (percent / ConfigTable.sb(4) - ConfigTable.sb(17)) * length);
        Action<CommunicationMessage> handler;

        if (percent > ConfigTable.sb(7))
        {
            if (percent == ConfigTable.sb(9))
                handler = OnOffset80PercentRead;
            else if (percent == ConfigTable.sb(10))
                handler = OnOffset90PercentRead;
            else if (percent == ConfigTable.sb(11))
                handler = OnOffset100PercentRead;
            else
                return;
        }
        else if (percent == ConfigTable.sb(8))
        {
            handler = OnOffset60PercentRead;
        }
        else if (percent == ConfigTable.sb(7))
        {
            handler = OnOffset70PercentRead;
        }
        else
        {
            return;
        }

        ReadMemoryBank((UInt16)ConfigTable.sb(26), memoryBankOffset, length, handler, node);
    }

    /// <summary>
    /// Writes the two-byte command word at the fixed offset sb(27) and adds it to the configuration
    /// CRC list. ReadBank24Entry reads the same offset back.
    /// </summary>
    protected override void ProcessCommand(UInt16 data, NetworkNode node)
    {
        var buffer = ToBytes(data);

        _calculateConfigurationCrc.AddRange(buffer);
        UnlockMemoryBank((UInt16)ConfigTable.sb(24), node);
        WriteMemoryBank((UInt16)ConfigTable.sb(24), (byte)ConfigTable.sb(27), buffer, node);
        LockMemoryBank((UInt16)ConfigTable.sb(24), node);
    }

    protected override void ReadBank24Entry(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(24),
            (byte)ConfigTable.sb(27),
            (byte)ConfigTable.sb(12),
            OnBank24EntryRead, node);
    }

    /// <summary>
    /// Same sequence as ProcessCommand, but at offset sb(28), which ReadConfigValue28 reads back.
    /// </summary>
    protected override void ProcessOffsetCommand(UInt16 data, NetworkNode node)
    {
        var buffer = ToBytes(data);

        _calculateConfigurationCrc.AddRange(buffer);
        UnlockMemoryBank((UInt16)ConfigTable.sb(24), node);
        WriteMemoryBank((UInt16)ConfigTable.sb(24), (byte)ConfigTable.sb(28), buffer, node);
        LockMemoryBank((UInt16)ConfigTable.sb(24), node);
    }

    protected override void ReadConfigValue28(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(24),
            (byte)ConfigTable.sb(28),
            (byte)ConfigTable.sb(12),
            OnConfigValue28Read, node);
    }

    /// <summary>
    /// Reads the slot at sb(29), where CommitConfigurationCrc stores its CRC byte.
    /// </summary>
    protected override void ReadConfigValue29(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(24),
            (byte)ConfigTable.sb(29),
            (byte)ConfigTable.sb(1),
            OnConfigValue29Read, node);
    }

    /// <summary>
    /// Replaces the list rather than clearing it, so bytes from earlier writes never enter the next
    /// configuration CRC.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        _calculateConfigurationCrc = new List<byte>();
    }

    protected override void CommitConfigurationCrc(NetworkNode node)
    {
        // The CRC covers all bytes added since the last reset, in write order: duty cycles,
        // command word and offset word.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

        var crcBuffer = new byte[ConfigTable.sb(1)];
        crcBuffer[ConfigTable.sb(0)] = crc;

        UnlockMemoryBank((UInt16)ConfigTable.sb(24), node);
        WriteMemoryBank((UInt16)ConfigTable.sb(24), (byte)ConfigTable.sb(29), crcBuffer, node);
        LockMemoryBank((UInt16)ConfigTable.sb(24), node);
    }

    protected override void ReadBank25Value30(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(25),
            (byte)ConfigTable.sb(30),
            (byte)ConfigTable.sb(1),
            OnBank25Value30Read, node);
    }

    /// <summary>
    /// Starts a new CRC list for the lower offset bank; CommitOffset10To50Crc consumes it.
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    protected override void CommitOffset10To50Crc(NetworkNode node)
    {
        // Covers only the bytes that WriteOffsetValues added for bank sb(25) since the last reset.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        var crcBuffer = new byte[ConfigTable.sb(1)];
        crcBuffer[ConfigTable.sb(0)] = crc;

        UnlockMemoryBank((UInt16)ConfigTable.sb(25), node);
        WriteMemoryBank((UInt16)ConfigTable.sb(25), (byte)ConfigTable.sb(30), crcBuffer, node);
        LockMemoryBank((UInt16)ConfigTable.sb(25), node);
    }

    /// <summary>
    /// Reads the CRC slot sb(30) of the upper offset bank, where CommitOffset60To100Crc writes.
    /// </summary>
    protected override void ReadBank26Value30(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConfigTable.sb(26),
            (byte)ConfigTable.sb(30),
            (byte)ConfigTable.sb(1),
            OnBank26Value30Read, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725()
    {
        // Starts a new CRC list for the upper offset bank; CommitOffset60To100Crc consumes it.
        _calculateOffset60To100Crc = new List<byte>();
    }

    protected override void CommitOffset60To100Crc(NetworkNode node)
    {
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        var crcBuffer = new byte[ConfigTable.sb(1)];
        crcBuffer[ConfigTable.sb(0)] = crc;

        UnlockMemoryBank((UInt16)ConfigTable.sb(26), node);
        WriteMemoryBank((UInt16)ConfigTable.sb(26), (byte)ConfigTable.sb(30), crcBuffer, node);
        LockMemoryBank((UInt16)ConfigTable.sb(26), node);
    }

    /// <summary>
    /// Splits a 16-bit value into a byte pair: the first byte is the shifted upper part and the
    /// second is the masked lower part. The read callbacks rejoin them in that order.
    /// </summary>
    private static byte[] ToBytes(UInt16 data)
    {
        var buffer = new byte[ConfigTable.sb(12)];

        buffer[ConfigTable.sb(0)] = (byte)(data >> ConfigTable.sb(19) & ConfigTable.sb(31));

        buffer[ConfigTable.sb(1)] = (byte)(data & ConfigTable.sb(31));

        return buffer;
    }

    /// <summary>
    /// Checks, packs and writes one offset array. Range checking happens first, so an out-of-range
    /// value throws before its bytes reach the CRC list or the bank. Entries already written in the
    /// same loop stay written, and the bank stays unlocked because no lock runs after the throw. An
    /// array shorter than the highest index used throws IndexOutOfRangeException.
    /// </summary>
    private void WriteOffsetValues(short[] data, byte address, UInt16 memoryBank, NetworkNode node)
    {
        if (data.Any(value => value > ConfigTable.sb(32) || value < ConfigTable.sb(33)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringResources.ry(26726), StringResources.ry(26745)));
        }

        var combinedBytes = new byte[ConfigTable.sb(4)];

        // Each short becomes a byte pair, upper part first, the same split ToBytes uses.
        combinedBytes[ConfigTable.sb(0)] = (byte)(data[ConfigTable.sb(0)] >> ConfigTable.sb(19) & ConfigTable.sb(31));
        combinedBytes[ConfigTable.sb(1)] = (byte)(data[ConfigTable.sb(0)] & ConfigTable.sb(31));

        combinedBytes[ConfigTable.sb(12)] = (byte)(data[ConfigTable.sb(1)] >> ConfigTable.sb(19) & ConfigTable.sb(31));
        combinedBytes[ConfigTable.sb(14)] = (byte)(data[ConfigTable.sb(1)] & ConfigTable.sb(31));

        combinedBytes[ConfigTable.sb(15)] = (byte)(data[ConfigTable.sb(12)] >> ConfigTable.sb(19) & ConfigTable.sb(31));
        combinedBytes[ConfigTable.sb(13)] = (byte)(data[ConfigTable.sb(12)] & ConfigTable.sb(31));

        combinedBytes[ConfigTable.sb(17)] = (byte)(data[ConfigTable.sb(14)] >> ConfigTable.sb(19) & ConfigTable.sb(31));
        combinedBytes[ConfigTable.sb(18)] = (byte)(data[ConfigTable.sb(14)] & ConfigTable.sb(31));

        combinedBytes[ConfigTable.sb(19)] = (byte)(data[ConfigTable.sb(15)] >> ConfigTable.sb(19) & ConfigTable.sb(31));
        combinedBytes[ConfigTable.sb(20)] = (byte)(data[ConfigTable.sb(15)] & ConfigTable.sb(31));

        // Offsets 10%-50%
        if (memoryBank == ConfigTable.sb(25))
        {
            _calculateOffset10To50Crc.AddRange(combinedBytes);
        }
        // Offsets 60%-100%
        else if (memoryBank == ConfigTable.sb(26))
        {
            _calculateOffset60To100Crc.AddRange(combinedBytes);
        }

        // The bytes are added to the CRC before the write, so the CRC covers the data even if the
        // write itself does not complete.
        WriteMemoryBank(memoryBank, address, combinedBytes, node);
    }

    /// <summary>
    /// Rebuilds the duty-cycle list from consecutive sb(12)-byte pairs. The key for entry i is
    /// i*sb(4)+sb(4), which runs the write-side vh formula in reverse.
    /// </summary>
    private void OnDutyCycleConfigRead(CommunicationMessage message)
    {
        int dataIndex = ConfigTable.sb(0);
        int count = ConfigTable.sb(4);
        var dutyCycles = new List<DutyCycleEntry>();

        for (int i = ConfigTable.sb(0); i < count; i += ConfigTable.sb(1))
        {
            ushort pwmValue = (ushort)((message.Data[dataIndex] << ConfigTable.sb(19)) +
                                       message.Data[ConfigTable.sb(1) + dataIndex]);

            dutyCycles.Add(new DutyCycleEntry((byte)(i * ConfigTable.sb(4) + ConfigTable.sb(4))) { vi = pwmValue });

            dataIndex += ConfigTable.sb(12);
        }

        en(dutyCycles);
    }

    /// <summary>
    /// Each offset handler decodes one entry, tags it with its own percent and passes it to en
    /// together with the matching CodedLightPwm key.
    /// </summary>
    private void OnOffset10PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset = ExtractOffsetEntry(message, ConfigTable.sb(4));

        // Options 10 - 50
        en(CodedLightPwm.PwmOffsets10Percent, offset);
    }

    private void OnOffset20PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(3));

        // Options 10 - 50
        en(CodedLightPwm.PwmOffsets20Percent, offset);
    }

    private void OnOffset30PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(5));

        // Options 10 - 50
        en(CodedLightPwm.PwmOffsets30Percent, offset);
    }

    private void OnOffset40PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(6));

        // Options 10 - 50
        en(CodedLightPwm.PwmOffsets40Percent, offset);
    }

    private void OnOffset50PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(2));
        
        // Options 10 - 50
        en(CodedLightPwm.PwmOffsets50Percent, offset);
    }

    private void OnOffset60PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(8));

        // Options 60 - 100
        en(CodedLightPwm.PwmOffsets60Percent, offset);
    }

    private void OnOffset70PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(7));
            
        // Options 60 - 100
        en(CodedLightPwm.PwmOffsets70Percent, offset);
    }

    private void OnOffset80PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(9));

        // Options 60 - 100
        en(CodedLightPwm.PwmOffsets80Percent, offset);
    }

    private void OnOffset90PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(10));

        // Options 60 - 100
        en(CodedLightPwm.PwmOffsets90Percent, offset);
    }

    private void OnOffset100PercentRead(CommunicationMessage message)
    {
        OffsetEntry offset =
            ExtractOffsetEntry(message, ConfigTable.sb(11));

        // Options 60 - 100
        en(CodedLightPwm.PwmOffsets100Percent, offset);
    }

    /// <summary>
    /// Reads the five groups at the same sub-offsets WriteOffsetValues uses, all relative to the
    /// start of the reply, because the read already began at the entry's slot.
    /// </summary>
    private OffsetEntry ExtractOffsetEntry(CommunicationMessage message, int percent)
    {
        int dataIndex = ConfigTable.sb(0);

        short[] firstValues = ExtractValues(message, dataIndex);
        short[] secondValues = ExtractValues(message, dataIndex + ConfigTable.sb(4));
        short[] thirdValues = ExtractValues(message, dataIndex + ConfigTable.sb(3));
        short[] fourthValues = ExtractValues(message, dataIndex + ConfigTable.sb(5));
        short[] fifthValues = ExtractValues(message, dataIndex + ConfigTable.sb(6));

        return new OffsetEntry((byte)percent)
        {
            vk = firstValues,
            vl = secondValues,
            vm = thirdValues,
            vn = fourthValues,
            vo = fifthValues
        };
    }

    /// <summary>
    /// Reads sb(13) values from consecutive byte pairs. The cast to short restores negative values
    /// that were split from shorts on write.
    /// </summary>
    private short[] ExtractValues(CommunicationMessage message, int index)
    {
        int dataIndex = index;
        var values = new short[ConfigTable.sb(13)];

        for (int i = ConfigTable.sb(0); i < ConfigTable.sb(13); i += ConfigTable.sb(1))
        {
            values[i] = (short)((message.Data[dataIndex] << ConfigTable.sb(19)) +
                                message.Data[dataIndex + ConfigTable.sb(1)]);
            dataIndex += ConfigTable.sb(12);
        }

        return values;
    }

    /// <summary>
    /// Rejoins the two bytes written by ProcessOffsetCommand.
    /// </summary>
    private void OnConfigValue28Read(CommunicationMessage message)
    {
        ushort value = (ushort)((message.Data[ConfigTable.sb(0)] << ConfigTable.sb(19)) + message.Data[ConfigTable.sb(1)]);
        en(value);
    }

    /// <summary>
    /// Rejoins the two bytes written by ProcessCommand.
    /// </summary>
    private void OnBank24EntryRead(CommunicationMessage message)
    {
        ushort value = (ushort)((message.Data[ConfigTable.sb(0)] << ConfigTable.sb(19)) + message.Data[ConfigTable.sb(1)]);
        eo(value);
    }

    /// <summary>
    /// The one byte read at sb(29) is passed on unchanged.
    /// </summary>
    private void OnConfigValue29Read(CommunicationMessage message)
    {
        en(message.Data[ConfigTable.sb(0)]);
    }

    /// <summary>
    /// Passes the lower offset bank's stored CRC byte to eo.
    /// </summary>
    private void OnBank25Value30Read(CommunicationMessage message)
    {
        eo(message.Data[ConfigTable.sb(0)]);
    }

    /// <summary>
    /// Passes the upper offset bank's stored CRC byte to ep.
    /// </summary>
    private void OnBank26Value30Read(CommunicationMessage message)
    {
        ep(message.Data[ConfigTable.sb(0)]);
    }
}
