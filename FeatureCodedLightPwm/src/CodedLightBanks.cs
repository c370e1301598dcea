/*
 * Reads and writes PWM duty cycles, PWM offsets, configuration and feature words, and CRC bytes in
 * three device memory banks of a network node, selected by ConfigValues.sb(24), sb(25) and sb(26).
 * Every write is wrapped in a base UnlockMemoryBank / LockMemoryBank pair on the bank it touches.
 * As bytes are written they are also appended to one of three CRC accumulator lists:
 * configuration, low offsets or high offsets. Calling Reset*Crc, then the matching writes, then
 * Process*Crc stores an 8-bit CRC of exactly those bytes on the device. Reads go through
 * base.ReadMemoryBank with a private callback that rebuilds values from message.Data, pairing
 * bytes in the same order the writes split them.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Both offset banks share one entry layout: five value arrays at fixed relative offsets, and the
/// read-side offsets mirror the write-side ones.
/// </summary>
internal class CodedLightBanks : MemoryBankDevice
{
    /// <summary>
    /// A new list is built on each call, holding the three bank numbers this class reads and
    /// writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
               {
                   (ushort)ConfigValues.sb(24),
                   (ushort)ConfigValues.sb(25),
                   (ushort)ConfigValues.sb(26)
               };
    }

    protected override void WriteDutyCyclesMemoryBank(List<DutyCycleEntry> dutyCycles, NetworkNode node)
    {
        byte[] dataBytes;
        byte memoryBankAddress;

        // The whole loop runs inside a single unlock/lock pair, so an exception part way through
        // the loop skips LockMemoryBank.
        base.UnlockMemoryBank((ushort)ConfigValues.sb(24), node);
        foreach (var dutyCycle in dutyCycles)
        {
            dataBytes = CreateMemoryBankAddress(dutyCycle.vi);
            // Slots step by sb(12) bytes per sb(4) of vh, starting at sb(15), so each duty-cycle
            // entry has its own place in the bank.
            memoryBankAddress = (byte)(ConfigValues.sb(15) + (dutyCycle.vh / ConfigValues.sb(4) - ConfigValues.sb(1)) * ConfigValues.sb(12));
            // Bytes go into the configuration CRC in loop order, so reordering dutyCycles changes
            // the CRC that ProcessConfigurationCrc later writes.
            _calculateConfigurationCrc.AddRange(dataBytes);
            base.WriteMemoryBank((ushort)ConfigValues.sb(24), memoryBankAddress, dataBytes, node);
        }

        base.LockMemoryBank((ushort)ConfigValues.sb(24), node);
    }

    protected override void ReadDutyCycleBank(NetworkNode node)
    {
        // The reply is handed to UpdateDutyCyclesMemoryBankValues, which parses it into duty-cycle
        // entries.
        base.ReadMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(15), (byte)ConfigValues.sb(3), UpdateDutyCyclesMemoryBankValues, node);
    }

    /// <summary>
    /// The offset at which an entry is written is derived from its vj, and the bank is chosen once
    /// for the whole list rather than per entry.
    /// </summary>
    protected override void WriteOffsetBanks(List<OffsetEntry> offsets, NetworkNode node)
    {
        var pwmValues50PercentPosition = (byte)ConfigValues.sb(2);
        byte memoryBankAddress;

        // Only the last entry's vj is compared with sb(2), so every entry goes to bank sb(25) or
        // every entry goes to bank sb(26). An empty list makes Last() throw
        // InvalidOperationException before any bank is unlocked.
        if (offsets.Last().vj <= pwmValues50PercentPosition)
        {
            base.UnlockMemoryBank((ushort)ConfigValues.sb(25), node);
            foreach (var pwmOffsets in offsets)
            {
                // Raising vj by sb(4) raises the slot index by one and moves the entry sb(2) bytes
                // further into the bank. The entry at vj equal to sb(4) starts at sb(15).
                memoryBankAddress = (byte)(ConfigValues.sb(15) + (pwmOffsets.vj / ConfigValues.sb(4) - ConfigValues.sb(1)) * ConfigValues.sb(2));
                // These calls resolve to the private short[] overload, which range-checks the
                // values, packs them into bytes and feeds the bank's CRC list before the base
                // write.
                WriteMemoryBank(pwmOffsets.vk, memoryBankAddress, (ushort)ConfigValues.sb(25), node);
                // The five arrays sit at relative offsets 0, sb(4), sb(3), sb(5) and sb(6) inside
                // the entry. CreatePwmValueArrayFromMessage reads them back from the same offsets.
                WriteMemoryBank(pwmOffsets.vl, (byte)(memoryBankAddress + ConfigValues.sb(4)), (ushort)ConfigValues.sb(25), node);
                WriteMemoryBank(pwmOffsets.vm, (byte)(memoryBankAddress + ConfigValues.sb(3)), (ushort)ConfigValues.sb(25), node);
                WriteMemoryBank(pwmOffsets.vn, (byte)(memoryBankAddress + ConfigValues.sb(5)), (ushort)ConfigValues.sb(25), node);
                WriteMemoryBank(pwmOffsets.vo, (byte)(memoryBankAddress + ConfigValues.sb(6)), (ushort)ConfigValues.sb(25), node);
            }

            base.LockMemoryBank((ushort)ConfigValues.sb(25), node);
            // Returning here keeps the high-bank path below from also running for a low-bank list.
            return;
        }

        base.UnlockMemoryBank((ushort)ConfigValues.sb(26), node);
        foreach (var pwmOffsets in offsets)
        {
            // Subtracting sb(17) instead of sb(1) rebases the slot index so that the high bank's
            // own first entry starts at sb(15).
            memoryBankAddress = (byte)(ConfigValues.sb(15) + (pwmOffsets.vj / ConfigValues.sb(4) - ConfigValues.sb(17)) * ConfigValues.sb(2));
            WriteMemoryBank(pwmOffsets.vk, memoryBankAddress, (ushort)ConfigValues.sb(26), node);
            WriteMemoryBank(pwmOffsets.vl, (byte)(memoryBankAddress + ConfigValues.sb(4)), (ushort)ConfigValues.sb(26), node);
            WriteMemoryBank(pwmOffsets.vm, (byte)(memoryBankAddress + ConfigValues.sb(3)), (ushort)ConfigValues.sb(26), node);
            WriteMemoryBank(pwmOffsets.vn, (byte)(memoryBankAddress + ConfigValues.sb(5)), (ushort)ConfigValues.sb(26), node);
            WriteMemoryBank(pwmOffsets.vo, (byte)(memoryBankAddress + ConfigValues.sb(6)), (ushort)ConfigValues.sb(26), node);
        }

        base.LockMemoryBank((ushort)ConfigValues.sb(26), node);
    }

    protected override void ReadLowOffsetBank(NetworkNode node, int percent)
    {
        var offsetMemorySize = (byte)ConfigValues.sb(2);
        // The address is computed before the percent is matched, with the same formula as the
        // low-bank branch of WriteOffsetBanks.
        var memoryBankAddress = (byte)(ConfigValues.sb(15) + (percent / ConfigValues.sb(4) - ConfigValues.sb(1)) * offsetMemorySize);

        // Values are dispatched by exact equality, and each one picks the handler that tags the
        // parsed entry with the matching percent. A percent that matches no case issues no read at
        // all.
        if (percent > ConfigValues.sb(3))
        {
            if (percent == ConfigValues.sb(5))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(25), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage30Percent, node);
            }
            else if (percent == ConfigValues.sb(6))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(25), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage40Percent, node);
            }
            else if (percent == ConfigValues.sb(2))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(25), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage50Percent, node);
            }

            return;
        }

        // This branch handles values up to sb(3); any value that is neither sb(4) nor sb(3) falls
        // through without reading.
        if (percent == ConfigValues.sb(4))
        {
            base.ReadMemoryBank((ushort)ConfigValues.sb(25), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage10Percent, node);
        }
        else if (percent == ConfigValues.sb(3))
        {
            base.ReadMemoryBank((ushort)ConfigValues.sb(25), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage20Percent, node);
        }
    }

    protected override void ReadHighOffsetBank(NetworkNode node, int percent)
    {
        var offsetMemorySize = (byte)ConfigValues.sb(2);
        // Uses the sb(17) rebasing from the high-bank branch of WriteOffsetBanks, so reads land on
        // the slots that branch wrote.
        var memoryBankAddress = (byte)(ConfigValues.sb(15) + (percent / ConfigValues.sb(4) - ConfigValues.sb(17)) * offsetMemorySize);

        // The split at sb(7) mirrors the low-bank method: values above it are matched first, then
        // sb(8) and sb(7) themselves. Any other value reads nothing.
        if (percent > ConfigValues.sb(7))
        {
            if (percent == ConfigValues.sb(9))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(26), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage80Percent, node);
            }
            else if (percent == ConfigValues.sb(10))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(26), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage90Percent, node);
            }
            else if (percent == ConfigValues.sb(11))
            {
                base.ReadMemoryBank((ushort)ConfigValues.sb(26), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage100Percent, node);
            }

            return;
        }

        if (percent == ConfigValues.sb(8))
        {
            base.ReadMemoryBank((ushort)ConfigValues.sb(26), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage60Percent, node);
        }
        else if (percent == ConfigValues.sb(7))
        {
            base.ReadMemoryBank((ushort)ConfigValues.sb(26), memoryBankAddress, offsetMemorySize, CreatePwmValueArrayFromMessage70Percent, node);
        }
    }

    /// <summary>
    /// Writes the word as two bytes at sb(27) in bank sb(24), the offset ReadConfigBank reads from.
    /// </summary>
    protected override void ProcessConfigCommand(ushort data, NetworkNode node)
    {
        var configurationBytes = CreateMemoryBankAddress(data);
        // The bytes are added to the configuration CRC before the device write, so they are
        // counted even if the write fails.
        _calculateConfigurationCrc.AddRange(configurationBytes);

        base.UnlockMemoryBank((ushort)ConfigValues.sb(24), node);
        base.WriteMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(27), configurationBytes, node);
        base.LockMemoryBank((ushort)ConfigValues.sb(24), node);
    }

    protected override void ReadConfigBank(NetworkNode node)
    {
        // Reads sb(12) bytes, and UpdateConfigBankValue joins the first two back into one word.
        base.ReadMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(27), (byte)ConfigValues.sb(12), UpdateConfigBankValue, node);
    }

    /// <summary>
    /// Same sequence as ProcessConfigCommand, but at offset sb(28), which ReadStatusBank reads
    /// back.
    /// </summary>
    protected override void ProcessFeatureCommand(ushort data, NetworkNode node)
    {
        var featureBytes = CreateMemoryBankAddress(data);
        _calculateConfigurationCrc.AddRange(featureBytes);

        base.UnlockMemoryBank((ushort)ConfigValues.sb(24), node);
        base.WriteMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(28), featureBytes, node);
        base.LockMemoryBank((ushort)ConfigValues.sb(24), node);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(28), (byte)ConfigValues.sb(12), UpdateStatusBankValue, node);
    }

    protected override void ReadIdentityBank(NetworkNode node)
    {
        // Reads the one byte at sb(29), the same offset where ProcessConfigurationCrc stores its
        // CRC.
        base.ReadMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(29), (byte)ConfigValues.sb(1), UpdateIdentityBankValue, node);
    }

    /// <summary>
    /// Replaces the list rather than clearing it; it must run before a sequence of configuration
    /// writes so the CRC covers only that sequence.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        _calculateConfigurationCrc = new List<byte>();
    }

    protected override void ProcessConfigurationCrc(NetworkNode node)
    {
        // The CRC covers every byte appended since the last ResetConfigurationCrc, in append
        // order. Duty-cycle, config and feature writes all feed this list.
        var calculatedCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

        base.UnlockMemoryBank((ushort)ConfigValues.sb(24), node);
        // A single-element array holds the CRC, written with the same base call used for
        // multi-byte data.
        var crcBytes = new byte[ConfigValues.sb(1)];
        crcBytes[ConfigValues.sb(0)] = calculatedCrc;
        base.WriteMemoryBank((ushort)ConfigValues.sb(24), (byte)ConfigValues.sb(29), crcBytes, node);
        base.LockMemoryBank((ushort)ConfigValues.sb(24), node);
    }

    protected override void ReadBank25Config(NetworkNode node)
    {
        // Reads the byte at sb(30) in bank sb(25), where ProcessOffset10To50Crc writes its CRC.
        base.ReadMemoryBank((ushort)ConfigValues.sb(25), (byte)ConfigValues.sb(30), (byte)ConfigValues.sb(1), UpdateBank25ConfigValue, node);
    }

    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Only private WriteMemoryBank calls that target bank sb(25) feed this list, so the CRC covers
    /// the low offset bank's values alone.
    /// </summary>
    protected override void ProcessOffset10To50Crc(NetworkNode node)
    {
        var calculatedCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        base.UnlockMemoryBank((ushort)ConfigValues.sb(25), node);
        var crcBytes = new byte[ConfigValues.sb(1)];
        crcBytes[ConfigValues.sb(0)] = calculatedCrc;
        base.WriteMemoryBank((ushort)ConfigValues.sb(25), (byte)ConfigValues.sb(30), crcBytes, node);
        base.LockMemoryBank((ushort)ConfigValues.sb(25), node);
    }

    protected override void ReadBank26Config(NetworkNode node)
    {
        // Reads the byte at sb(30) in bank sb(26), where ProcessOffset60To100Crc writes its CRC.
        base.ReadMemoryBank((ushort)ConfigValues.sb(26), (byte)ConfigValues.sb(30), (byte)ConfigValues.sb(1), UpdateBank26ConfigValue, node);
    }

    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Counterpart for bank sb(26): its list is filled only by offset writes to that bank, and the
    /// result goes to offset sb(30) there.
    /// </summary>
    protected override void ProcessOffset60To100Crc(NetworkNode node)
    {
        var calculatedCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        base.UnlockMemoryBank((ushort)ConfigValues.sb(26), node);
        var crcBytes = new byte[ConfigValues.sb(1)];
        crcBytes[ConfigValues.sb(0)] = calculatedCrc;
        base.WriteMemoryBank((ushort)ConfigValues.sb(26), (byte)ConfigValues.sb(30), crcBytes, node);
        base.LockMemoryBank((ushort)ConfigValues.sb(26), node);
    }

    /// <summary>
    /// Splits a 16-bit value into a byte array; the name aside, it returns data bytes, not an
    /// address.
    /// </summary>
    private static byte[] CreateMemoryBankAddress(ushort data)
    {
        var memoryBankAddress = new byte[ConfigValues.sb(12)];
        // The first element gets the value shifted right by sb(19) and masked with sb(31), and the
        // second gets the masked value. The read callbacks rebuild words as Data[i] << sb(19) plus
        // Data[i + 1], which is the same order.
        memoryBankAddress[ConfigValues.sb(0)] = (byte)((data >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        memoryBankAddress[ConfigValues.sb(1)] = (byte)(data & ConfigValues.sb(31));
        return memoryBankAddress;
    }

    /// <summary>
    /// Validates and packs one offset array, records its bytes for the bank's CRC, and writes it
    /// through the base byte-array overload.
    /// </summary>
    private void WriteMemoryBank(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // Every element is checked before anything is packed, so an out-of-range value throws
        // ArgumentException with nothing written and nothing added to any CRC list.
        if (data.Any(value => value > ConfigValues.sb(32) || value < ConfigValues.sb(33)))
        {
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ry(8579), StringTable.ry(8602)));
        }

        // Five elements, data[sb(0)], data[sb(1)], data[sb(12)], data[sb(14)] and data[sb(15)],
        // are each split into a byte pair in the same order CreateMemoryBankAddress uses. Other
        // elements of data are not written.
        var byteArray = new byte[ConfigValues.sb(4)];
        byteArray[ConfigValues.sb(0)] = (byte)((data[ConfigValues.sb(0)] >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(1)] = (byte)(data[ConfigValues.sb(0)] & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(12)] = (byte)((data[ConfigValues.sb(1)] >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(14)] = (byte)(data[ConfigValues.sb(1)] & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(15)] = (byte)((data[ConfigValues.sb(12)] >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(13)] = (byte)(data[ConfigValues.sb(12)] & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(17)] = (byte)((data[ConfigValues.sb(14)] >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(18)] = (byte)(data[ConfigValues.sb(14)] & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(19)] = (byte)((data[ConfigValues.sb(15)] >> ConfigValues.sb(19)) & ConfigValues.sb(31));
        byteArray[ConfigValues.sb(20)] = (byte)(data[ConfigValues.sb(15)] & ConfigValues.sb(31));
        // Bytes are added only to the CRC list of the target bank; a write to any other bank
        // number skips both branches but still reaches the device.
        if (memoryBank == ConfigValues.sb(25))
        {
            _calculateOffset10To50Crc.AddRange(byteArray);
        }

        if (memoryBank == ConfigValues.sb(26))
        {
            _calculateOffset60To100Crc.AddRange(byteArray);
        }

        base.WriteMemoryBank(memoryBank, address, byteArray, node);
    }

    private void UpdateDutyCyclesMemoryBankValues(CommunicationMessage message)
    {
        var offsetMessageIndex = ConfigValues.sb(0);
        var numberOfDutyCycles = ConfigValues.sb(4);
        var dutyCycles = new List<DutyCycleEntry>();
        var listIndex = ConfigValues.sb(0);
        while (listIndex < numberOfDutyCycles)
        {
            // Each value is rebuilt from two consecutive bytes, and the index then advances by
            // sb(12) to the next pair.
            var dutyCycleValue = (ushort)((message.Data[offsetMessageIndex] << ConfigValues.sb(19)) + message.Data[ConfigValues.sb(1) + offsetMessageIndex]);
            // Each entry is keyed by sb(4) times its position plus sb(4), which is the inverse of
            // the vh-based address formula in WriteDutyCyclesMemoryBank.
            dutyCycles.Add(new DutyCycleEntry((byte)(listIndex * ConfigValues.sb(4) + ConfigValues.sb(4)))
                           {
                               vi = dutyCycleValue
                           });
            offsetMessageIndex = offsetMessageIndex + ConfigValues.sb(12);
            listIndex = listIndex + ConfigValues.sb(1);
        }

        en(dutyCycles);
    }

    /// <summary>
    /// Each percent handler parses the reply the same way, tags the entry with its percent value,
    /// and passes it to en together with the matching CodedLightPwm key.
    /// </summary>
    private void CreatePwmValueArrayFromMessage10Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(4));
        en(CodedLightPwm.PwmOffsets10Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage20Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(3));
        en(CodedLightPwm.PwmOffsets20Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage30Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(5));
        en(CodedLightPwm.PwmOffsets30Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage40Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(6));
        en(CodedLightPwm.PwmOffsets40Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage50Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(2));
        en(CodedLightPwm.PwmOffsets50Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage60Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(8));
        en(CodedLightPwm.PwmOffsets60Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage70Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(7));
        en(CodedLightPwm.PwmOffsets70Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage80Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(9));
        en(CodedLightPwm.PwmOffsets80Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage90Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(10));
        en(CodedLightPwm.PwmOffsets90Percent, pwmOffsetList);
    }

    private void CreatePwmValueArrayFromMessage100Percent(CommunicationMessage message)
    {
        var pwmOffsetList = CreatePwmValueArrayFromMessage(message, ConfigValues.sb(11));
        en(CodedLightPwm.PwmOffsets100Percent, pwmOffsetList);
    }

    private OffsetEntry CreatePwmValueArrayFromMessage(CommunicationMessage message, int percent)
    {
        var messageStartIndex = ConfigValues.sb(0);
        // The five arrays are read from starting offsets 0, sb(4), sb(3), sb(5) and sb(6),
        // mirroring the relative offsets used when an entry is written.
        var pwmOffsets = new OffsetEntry((byte)percent)
                         {
                             vk = GetPwmOffsetValueArrayFromMessage(message, messageStartIndex),
                             vl = GetPwmOffsetValueArrayFromMessage(message, messageStartIndex + ConfigValues.sb(4)),
                             vm = GetPwmOffsetValueArrayFromMessage(message, messageStartIndex + ConfigValues.sb(3)),
                             vn = GetPwmOffsetValueArrayFromMessage(message, messageStartIndex + ConfigValues.sb(5)),
                             vo = GetPwmOffsetValueArrayFromMessage(message, messageStartIndex + ConfigValues.sb(6))
                         };
        return pwmOffsets;
    }

    /// <summary>
    /// Collects sb(13) values, each built from a byte pair starting at index, stepping by sb(12)
    /// bytes per value.
    /// </summary>
    private short[] GetPwmOffsetValueArrayFromMessage(CommunicationMessage message, int index)
    {
        var pwmOffsetValueArray = new short[ConfigValues.sb(13)];
        var valueIndex = ConfigValues.sb(0);
        while (valueIndex < ConfigValues.sb(13))
        {
            // The combined int is cast to short, so the result is reinterpreted as a signed 16-bit
            // value.
            pwmOffsetValueArray[valueIndex] = (short)((message.Data[index] << ConfigValues.sb(19)) + message.Data[index + ConfigValues.sb(1)]);
            index = index + ConfigValues.sb(12);
            valueIndex = valueIndex + ConfigValues.sb(1);
        }

        return pwmOffsetValueArray;
    }

    private void UpdateStatusBankValue(CommunicationMessage message)
    {
        // Rebuilds the word from the first two bytes read at offset sb(28) and passes it to en.
        var statusValue = (ushort)((message.Data[ConfigValues.sb(0)] << ConfigValues.sb(19)) + message.Data[ConfigValues.sb(1)]);
        en(statusValue);
    }

    private void UpdateConfigBankValue(CommunicationMessage message)
    {
        var configValue = (ushort)((message.Data[ConfigValues.sb(0)] << ConfigValues.sb(19)) + message.Data[ConfigValues.sb(1)]);
        eo(configValue);
    }

    private void UpdateIdentityBankValue(CommunicationMessage message)
    {
        // The single byte at sb(29) is passed on as is.
        en(message.Data[ConfigValues.sb(0)]);
    }

    private void UpdateBank25ConfigValue(CommunicationMessage message)
    {
        // The stored byte at sb(30) of bank sb(25) goes to eo, and its bank sb(26) counterpart
        // below goes to ep.
        eo(message.Data[ConfigValues.sb(0)]);
    }

    private void UpdateBank26ConfigValue(CommunicationMessage message)
    {
        ep(message.Data[ConfigValues.sb(0)]);
    }
}
