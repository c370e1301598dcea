/*
 * Reads and writes a node's PWM duty-cycle configuration and its PWM offset tables across three
 * memory banks, using the unlock, read/write and lock calls inherited from MemoryBankDevice. Every
 * write is bracketed by UnlockMemoryBank and LockMemoryBank on the bank it touches. The bytes sent
 * are also appended to one of three CRC accumulator lists: configuration, bank sb(25) offsets, or
 * bank sb(26) offsets. The matching Write...Crc method later turns that list into an 8-bit CRC
 * stored on the node, so each batch needs the order reset, writes, then CRC write. Reads are
 * asynchronous: each Read method passes a private callback that decodes two-byte values from
 * message.Data and hands the result to a base-class notification.
 */
using FeatureGenerics;
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

internal class PwmOffsetConfigurator : MemoryBankDevice
{

    /// <summary>
    /// A collection of memory banks that are used/read/written by this feature
    /// The banks are indicated by means of their id that will be used to indicate reading/writing/unlocking/locking later on
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        // A fresh list is built on every call, so a caller that changes it does not affect later
        // calls; these are the same three bank ids used by every read and write below.
        return new List<ushort>()
        {
            (ushort)Constants.sb(24),
            (ushort)Constants.sb(25),
            (ushort)Constants.sb(26)
        };
    }

    protected override void SendNodeConfigurationToNode(List<DutyCycle> dutyCycles, NetworkNode node)
    {
        // The bank is unlocked once for the whole loop and locked once after it; if a write
        // throws, LockMemoryBank is not reached.
        UnlockMemoryBank((UInt16)Constants.sb(24), node);
        foreach (var dc in dutyCycles)
        {
            var calculatedBytes = ReturnBytesFromValue(dc.PwmValue);

            // Bytes are appended in the order of dutyCycles, so reordering the list changes the
            // configuration CRC even when the same values are written.
            _calculateConfigurationCrc.AddRange(calculatedBytes);

            // Integer division maps a Percentage of k·sb(4) to slot k, giving address sb(15) + (k
            // − sb(1))·sb(12). The slot stride sb(12) equals the length of the array
            // ReturnBytesFromValue returns. A Percentage that is not a multiple of sb(4) truncates
            // into the lower slot. The byte cast wraps any address too large for a byte.
            var address = (byte)(Constants.sb(15) + (dc.Percentage / Constants.sb(4) - Constants.sb(1)) * Constants.sb(12));
            WriteMemoryBank((UInt16)Constants.sb(24), address, calculatedBytes, node);
        }

        LockMemoryBank((UInt16)Constants.sb(24), node);
    }

    protected override void ReadConfigurationBank(NetworkNode node)
    {
        // This reads the same region that SendNodeConfigurationToNode writes, starting at sb(15).
        // OnReadNodeConfigurationFromNode splits the reply back into duty cycles.
        ReadMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(15), (byte)Constants.sb(3), OnReadNodeConfigurationFromNode, node);
    }

    protected override void WriteOffsetBanks(List<PwmOffsetSet> offsets, NetworkNode node)
    {
        var bankSize = (byte)Constants.sb(2);

        // The whole list goes to a single bank, chosen only from the Percentage of its last
        // element compared with bankSize. An empty list makes Last() throw
        // InvalidOperationException before anything is unlocked.
        if (offsets.Last().Percentage <= bankSize)
        {
            UnlockMemoryBank((UInt16)Constants.sb(25), node);
            foreach (var offset in offsets)
            {
                // Each PwmOffsetSet fills a block of sb(2) bytes per percentage step. Its five
                // arrays go to offsets sb(0), sb(4), sb(3), sb(5) and sb(6) within the block.
                // ReturnSixBytesToGetOffset reads with the same offsets, so the two layouts must
                // be changed together.
                var address = (byte)(Constants.sb(15) + (offset.Percentage / Constants.sb(4) - Constants.sb(1)) * Constants.sb(2));
                SendOffsets(offset.FirstPwmOffsets, address, (UInt16)Constants.sb(25), node);
                SendOffsets(offset.SecondPwmOffsets, (byte)(address + Constants.sb(4)), (UInt16)Constants.sb(25), node);
                SendOffsets(offset.ThirdPwmOffsets, (byte)(address + Constants.sb(3)), (UInt16)Constants.sb(25), node);
                SendOffsets(offset.FourthPwmOffsets, (byte)(address + Constants.sb(5)), (UInt16)Constants.sb(25), node);
                SendOffsets(offset.FifthPwmOffsets, (byte)(address + Constants.sb(6)), (UInt16)Constants.sb(25), node);
            }

            LockMemoryBank((UInt16)Constants.sb(25), node);
        }
        else
        {
            UnlockMemoryBank((UInt16)Constants.sb(26), node);
            foreach (var offset in offsets)
            {
                // Subtracting sb(17) rather than sb(1) rebases the percentages kept in bank
                // sb(26), so their blocks start from the beginning of that bank's offset area
                // instead of continuing the bank sb(25) numbering.
                var address = (byte)(Constants.sb(15) + (offset.Percentage / Constants.sb(4) - Constants.sb(17)) * Constants.sb(2));
                SendOffsets(offset.FirstPwmOffsets, address, (UInt16)Constants.sb(26), node);
                SendOffsets(offset.SecondPwmOffsets, (byte)(address + Constants.sb(4)), (UInt16)Constants.sb(26), node);
                SendOffsets(offset.ThirdPwmOffsets, (byte)(address + Constants.sb(3)), (UInt16)Constants.sb(26), node);
                SendOffsets(offset.FourthPwmOffsets, (byte)(address + Constants.sb(5)), (UInt16)Constants.sb(26), node);
                SendOffsets(offset.FifthPwmOffsets, (byte)(address + Constants.sb(6)), (UInt16)Constants.sb(26), node);
            }

            LockMemoryBank((UInt16)Constants.sb(26), node);
        }
    }

    protected override void ReadPwmOffsetBank(NetworkNode node, int percent)
    {
        var length = (byte)Constants.sb(2);
        // The address uses the same formula as the bank sb(25) branch of WriteOffsetBanks, so a
        // read for a percent returns the block written for it.
        var address = (byte)(Constants.sb(15) + (percent / Constants.sb(4) - Constants.sb(1)) * length);

        // Only exact percent values select a callback. Any other value, including one that passes
        // the outer test but matches neither inner case, starts no read, and no notification
        // follows.
        if (percent <= Constants.sb(3))
        {
            if (percent == Constants.sb(4))
            {
                ReadMemoryBank((UInt16)Constants.sb(25), address, length, OnReadFirstPwmOffsetsFromNode, node);
            }
            else if (percent == Constants.sb(3))
            {
                ReadMemoryBank((UInt16)Constants.sb(25), address, length, OnReadSecondPwmOffsetsFromNode, node);
            }
        }
        else if (percent == Constants.sb(5))
        {
            ReadMemoryBank((UInt16)Constants.sb(25), address, length, OnReadThirdPwmOffsetsFromNode, node);
        }
        else if (percent == Constants.sb(6))
        {
            ReadMemoryBank((UInt16)Constants.sb(25), address, length, OnReadFourthPwmOffsetsFromNode, node);
        }
        else if (percent == Constants.sb(2))
        {
            ReadMemoryBank((UInt16)Constants.sb(25), address, length, OnReadFirstOffsetPercentageFromNode, node);
        }
    }

    protected override void ReadOffsetBankForPercent(NetworkNode node, int percent)
    {
        var length = (byte)Constants.sb(2);
        // The same rebased formula as the bank sb(26) branch of WriteOffsetBanks. A percent from
        // the lower half would give a wrapped byte address here.
        var address = (byte)(Constants.sb(15) + (percent / Constants.sb(4) - Constants.sb(17)) * length);

        // Each matching percent is bound to its own callback, which attaches that percent to the
        // decoded set. Unmatched values start no read.
        if (percent <= Constants.sb(7))
        {
            if (percent == Constants.sb(8))
            {
                ReadMemoryBank((UInt16)Constants.sb(26), address, length, OnReadSecondOffsetPercentageFromNode, node);
            }
            else if (percent == Constants.sb(7))
            {
                ReadMemoryBank((UInt16)Constants.sb(26), address, length, OnReadThirdOffsetPercentageFromNode, node);
            }
        }
        else if (percent == Constants.sb(9))
        {
            ReadMemoryBank((UInt16)Constants.sb(26), address, length, OnReadFourthOffsetPercentageFromNode, node);
        }
        else if (percent == Constants.sb(10))
        {
            ReadMemoryBank((UInt16)Constants.sb(26), address, length, OnReadFifthOffsetPercentageFromNode, node);
        }
        else if (percent == Constants.sb(11))
        {
            ReadMemoryBank((UInt16)Constants.sb(26), address, length, OnReadSixthOffsetPercentageFromNode, node);
        }
    }

    protected override void WriteConfigurationWord(ushort data, NetworkNode node)
    {
        // The value is added to the configuration CRC before it is sent. The CRC therefore
        // includes it even if the write fails afterwards.
        var calculatedBytes = ReturnBytesFromValue(data);

        _calculateConfigurationCrc.AddRange(calculatedBytes);
        UnlockMemoryBank((UInt16)Constants.sb(24), node);
        // The word is stored at sb(27) in bank sb(24). ReadDutyCycleBank reads sb(12) bytes back
        // from the same address.
        WriteMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(27), calculatedBytes, node);
        LockMemoryBank((UInt16)Constants.sb(24), node);
    }

    protected override void ReadDutyCycleBank(NetworkNode node)
    {
        // The reply is decoded as one two-byte value and passed to NodeMaxPercentageReceived.
        ReadMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(27), (byte)Constants.sb(12), OnReadMaxPercentageFromNode, node);
    }

    protected override void WriteConfigurationBank(ushort data, NetworkNode node)
    {
        var calculatedBytes = ReturnBytesFromValue(data);

        _calculateConfigurationCrc.AddRange(calculatedBytes);
        UnlockMemoryBank((UInt16)Constants.sb(24), node);
        // The word is stored at sb(28). ReadStatusBank reads it back from there and routes it to
        // NodeOffPercentageReceived.
        WriteMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(28), calculatedBytes, node);
        LockMemoryBank((UInt16)Constants.sb(24), node);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(28), (byte)Constants.sb(12), OnReadOffPercentageFromNode, node);
    }

    protected override void ReadVersionBank(NetworkNode node)
    {
        // Reads the single CRC byte that WriteConfigurationCrc stores at sb(29).
        ReadMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(29), (byte)Constants.sb(1), OnReadNodeConfigCrcFromNode, node);
    }

    protected override void ResetConfigurationCrc()
    {
        // Replacing the list drops bytes left from earlier writes. Without this call before a
        // batch, the CRC written later would also cover those stale bytes.
        _calculateConfigurationCrc = new List<byte>();
    }

    protected override void WriteConfigurationCrc(NetworkNode node)
    {
        // The CRC covers every byte appended since the last reset, in append order. The CRC byte
        // itself is not appended, so it is left out of its own checksum.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

        UnlockMemoryBank((UInt16)Constants.sb(24), node);
        // WriteMemoryBank takes a byte array, so the single CRC byte is wrapped in an array of
        // length sb(1).
        var crcBytes = new byte[Constants.sb(1)];
        crcBytes[Constants.sb(0)] = crc;
        WriteMemoryBank((UInt16)Constants.sb(24), (byte)Constants.sb(29), crcBytes, node);
        LockMemoryBank((UInt16)Constants.sb(24), node);
    }

    protected override void ReadOffsetsCrcBank25(NetworkNode node)
    {
        // Bank sb(25) keeps its offset CRC at sb(30); bank sb(26) uses the same address in its own
        // bank.
        ReadMemoryBank((UInt16)Constants.sb(25), (byte)Constants.sb(30), (byte)Constants.sb(1), OnReadFirstPwmOffsetsCrcFromNode, node);
    }

    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        // The input is the list SendOffsets fills for bank sb(25) writes. ResetOffset10To50Crc
        // must come before those writes for the CRC to cover that batch alone.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        UnlockMemoryBank((UInt16)Constants.sb(25), node);
        var crcBytes = new byte[Constants.sb(1)];
        crcBytes[Constants.sb(0)] = crc;
        WriteMemoryBank((UInt16)Constants.sb(25), (byte)Constants.sb(30), crcBytes, node);
        LockMemoryBank((UInt16)Constants.sb(25), node);
    }

    protected override void ReadOffsetsCrcBank26(NetworkNode node)
    {
        ReadMemoryBank((UInt16)Constants.sb(26), (byte)Constants.sb(30), (byte)Constants.sb(1), OnReadSecondPwmOffsetsCrcFromNode, node);
    }

    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        // The same pattern for bank sb(26), using the list that SendOffsets fills when it writes
        // to that bank.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        UnlockMemoryBank((UInt16)Constants.sb(26), node);
        var crcBytes = new byte[Constants.sb(1)];
        crcBytes[Constants.sb(0)] = crc;
        WriteMemoryBank((UInt16)Constants.sb(26), (byte)Constants.sb(30), crcBytes, node);
        LockMemoryBank((UInt16)Constants.sb(26), node);
    }

    private static byte[] ReturnBytesFromValue(ushort data)
    {
        // Splits the value into two bytes: index sb(0) takes data shifted right by sb(19) and
        // masked with sb(31), and index sb(1) takes data masked with sb(31). The read callbacks
        // rebuild the value by shifting the first byte left by sb(19) and adding the second.
        var calculatedBytes = new byte[Constants.sb(12)];
        calculatedBytes[Constants.sb(0)] = (byte)(data >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(1)] = (byte)(data & Constants.sb(31));

        return calculatedBytes;
    }


    private void SendOffsets(short[] data, byte address, UInt16 memoryBank, NetworkNode node)
    {
        // Every element of data is checked, not only the ones encoded below. Any value outside
        // sb(33)..sb(32) throws ArgumentException before a byte is built, added to a CRC or
        // written.
        if (data.Any(value => value < Constants.sb(33) || value > Constants.sb(32)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Messages.PercentageText, Messages.PwmOffsetValuePercentages));
        }

        var calculatedBytes = new byte[Constants.sb(4)];
        // Pairs of bytes are filled from the array elements, with the same split as
        // ReturnBytesFromValue. An array without the indexed elements throws
        // IndexOutOfRangeException. A negative short is sign-extended to int before the shift, and
        // the sb(31) mask keeps only the bits that fit a byte.
        calculatedBytes[Constants.sb(0)] = (byte)(data[Constants.sb(0)] >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(1)] = (byte)(data[Constants.sb(0)] & Constants.sb(31));
        calculatedBytes[Constants.sb(12)] = (byte)(data[Constants.sb(1)] >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(14)] = (byte)(data[Constants.sb(1)] & Constants.sb(31));
        calculatedBytes[Constants.sb(15)] = (byte)(data[Constants.sb(12)] >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(13)] = (byte)(data[Constants.sb(12)] & Constants.sb(31));
        calculatedBytes[Constants.sb(17)] = (byte)(data[Constants.sb(14)] >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(18)] = (byte)(data[Constants.sb(14)] & Constants.sb(31));
        calculatedBytes[Constants.sb(19)] = (byte)(data[Constants.sb(15)] >> Constants.sb(19) & Constants.sb(31));
        calculatedBytes[Constants.sb(20)] = (byte)(data[Constants.sb(15)] & Constants.sb(31));

        // The accumulator is chosen by bank id alone. A write to any other bank is still sent but
        // is added to neither offset CRC.
        if (memoryBank == Constants.sb(25))
        {
            _calculateOffset10To50Crc.AddRange(calculatedBytes);
        }

        if (memoryBank == Constants.sb(26))
        {
            _calculateOffset60To100Crc.AddRange(calculatedBytes);
        }

        WriteMemoryBank(memoryBank, address, calculatedBytes, node);
    }


    private void OnReadNodeConfigurationFromNode(CommunicationMessage message)
    {
        var firstByte = Constants.sb(0);
        var numberOfDutyCycles = Constants.sb(4);
        var dutyCycles = new List<DutyCycle>();

        // Each pass reads the byte pair at firstByte and firstByte + sb(1), then moves sb(12)
        // bytes on. With i = 0 it reads Data[sb(0)] and Data[sb(1)] for the duty cycle of
        // percentage sb(4). Pass i gives percentage (i + 1)·sb(4), which matches the slot layout
        // SendNodeConfigurationToNode writes.
        for (var i = Constants.sb(0); i < numberOfDutyCycles; firstByte += Constants.sb(12), i++)
        {
            var value = (ushort)((message.Data[firstByte] << Constants.sb(19)) + message.Data[Constants.sb(1) + firstByte]);

            dutyCycles.Add(new DutyCycle((byte)(i * Constants.sb(4) + Constants.sb(4))) { PwmValue = value });
        }

        NodeConfigurationReceived(dutyCycles);
    }

    private void OnReadFirstPwmOffsetsFromNode(CommunicationMessage message)
    {
        // Each offset callback decodes the reply with the percent it was bound to in
        // ReadPwmOffsetBank or ReadOffsetBankForPercent. Every one reports through
        // NodeFirstPwmOffsetsReceived, and only the FeatureSet id tells the sets apart.
        var firstTenPercent = ReturnSixBytesToGetOffset(message, Constants.sb(4));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets10Percent, firstTenPercent);
    }

    private void OnReadSecondPwmOffsetsFromNode(CommunicationMessage message)
    {
        var firstTwentyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(3));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets20Percent, firstTwentyPercent);
    }

    private void OnReadThirdPwmOffsetsFromNode(CommunicationMessage message)
    {
        var firstThirtyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(5));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets30Percent, firstThirtyPercent);
    }

    private void OnReadFourthPwmOffsetsFromNode(CommunicationMessage message)
    {
        var firstFourtyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(6));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets40Percent, firstFourtyPercent);
    }

    private void OnReadFirstOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstFiftyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(2));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets50Percent, firstFiftyPercent);
    }

    private void OnReadSecondOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstSixtyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(8));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets60Percent, firstSixtyPercent);
    }

    private void OnReadThirdOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstSeventyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(7));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets70Percent, firstSeventyPercent);
    }

    private void OnReadFourthOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstEightyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(9));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets80Percent, firstEightyPercent);
    }

    private void OnReadFifthOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstNinetyPercent = ReturnSixBytesToGetOffset(message, Constants.sb(10));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets90Percent, firstNinetyPercent);
    }

    private void OnReadSixthOffsetPercentageFromNode(CommunicationMessage message)
    {
        var firstHundredPercent = ReturnSixBytesToGetOffset(message, Constants.sb(11));
        NodeFirstPwmOffsetsReceived(FeatureSet.CodedLightPwm.PwmOffsets100Percent, firstHundredPercent);
    }

    private PwmOffsetSet ReturnSixBytesToGetOffset(CommunicationMessage message, int percent)
    {
        // Decoding starts at byte sb(0) because each read began at the block's own address. The
        // five arrays are read from the same in-block offsets that WriteOffsetBanks uses.
        var firstByte = Constants.sb(0);
        var pwmOffsets = new PwmOffsetSet((byte)percent)
        {
            FirstPwmOffsets = PwmOffsetsFromSixBytes(message, firstByte),
            SecondPwmOffsets = PwmOffsetsFromSixBytes(message, firstByte + Constants.sb(4)),
            ThirdPwmOffsets = PwmOffsetsFromSixBytes(message, firstByte + Constants.sb(3)),
            FourthPwmOffsets = PwmOffsetsFromSixBytes(message, firstByte + Constants.sb(5)),
            FifthPwmOffsets = PwmOffsetsFromSixBytes(message, firstByte + Constants.sb(6)),
        };

        return pwmOffsets;
    }

    private short[] PwmOffsetsFromSixBytes(CommunicationMessage message, int index)
    {
        var pwmOffsetArray = new short[Constants.sb(13)];

        var counter = Constants.sb(0);
        // Reads sb(13) values from byte pairs that start at index and step sb(12) bytes. Casting
        // to short restores negative offsets from their high bit. A reply shorter than the block
        // throws IndexOutOfRangeException.
        for (var i = index; counter < Constants.sb(13); i += Constants.sb(12), counter++)
        {
            pwmOffsetArray[counter] = (short)((message.Data[i] << Constants.sb(19)) + message.Data[i + Constants.sb(1)]);
        }
        return pwmOffsetArray;

    }

    private void OnReadNodeConfigCrcFromNode(CommunicationMessage message)
    {
        // The CRC callbacks take only the first byte of the reply and pass it on unchanged.
        NodeCrcReceived(message.Data[Constants.sb(0)]);
    }

    private void OnReadFirstPwmOffsetsCrcFromNode(CommunicationMessage message)
    {
        NodeFirstPwmOffsetsCrcReceived(message.Data[Constants.sb(0)]);
    }

    private void OnReadSecondPwmOffsetsCrcFromNode(CommunicationMessage message)
    {
        NodeSecondPwmOffsetsCrcReceived(message.Data[Constants.sb(0)]);
    }

    private void OnReadOffPercentageFromNode(CommunicationMessage message)
    {
        // The value is rebuilt from the first two bytes as in ReturnBytesFromValue, reversing
        // WriteConfigurationBank.
        var data = (ushort)((message.Data[Constants.sb(0)] << Constants.sb(19)) + message.Data[Constants.sb(1)]);

        NodeOffPercentageReceived(data);
    }

    private void OnReadMaxPercentageFromNode(CommunicationMessage message)
    {
        // Rebuilt the same way, reversing the value WriteConfigurationWord stored at sb(27).
        var data = (ushort)((message.Data[Constants.sb(0)] << Constants.sb(19)) + message.Data[Constants.sb(1)]);

        NodeMaxPercentageReceived(data);
    }
}
