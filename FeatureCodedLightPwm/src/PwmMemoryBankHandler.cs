using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// PWM based coded light communication interface using the device memory banks
/// </summary>
class PwmMemoryBankHandler : CodedLightPwm_Evvarix_Base
{
    /// <summary>
    /// Returns a list of a memory banks which can be used to bulk-write/read CodedLightPwm-specific data
    /// to minimize the bus load and number of commands.
    /// </summary>
    /// <returns>A list of memory bank numbers which can be used</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // All reads and writes in this class use only these three banks.
        List<ushort> memoryBanks = new List<ushort>
        {
            (ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex,
            (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex,
            (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex
        };

        return memoryBanks;
    }

    #region Protected methods

    /// <summary>
    /// Sets the PWM Configuration (duty cycles) 
    /// </summary>
    /// <param name="dutyCycles">The list of duty cycles of the color information</param>
    /// <param name="node">The network node</param>
    protected override void SendPwmDutyCyclesConfiguration_EvvarixNw(List<PwmDutyCycle_Evvarix> dutyCycles, NetworkNode node)
    {
        byte[] address = null;
        byte address8 = 0;

        // unlock the memory bank
        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);

        foreach (PwmDutyCycle_Evvarix dutyCycle in dutyCycles)
        {
            address = ConvertAddressBytes(dutyCycle.RedChannelAddress);
            // Each duty cycle is a 2 byte word placed by brightness step, starting at byte 4. For
            // example, 10 % goes to 4 and 100 % goes to 4 + 9 * 2 = 22, so ten steps fill bytes 4
            // to 23. ReadDutyCycles reads the same range back.
            address8 = (byte)(4 + (dutyCycle.Percent / 10 - 1) * 2);
            // Bytes are appended to the configuration CRC in the order they are written. The
            // committed CRC therefore depends on the order of the duty cycles, the configuration
            // word and the status word. ResetConfigurationCrc must run before a new sequence
            // begins.
            _calculateConfigurationCrc.AddRange(address);
            WriteMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, address8, address, node);
        }
        LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
    }

    /// <summary>
    /// Requests the PWM Configuration (duty cycles) for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadDutyCycles(NetworkNode node)
    {
        // Twenty bytes starting at address 4 match the ten 2 byte duty cycles written by
        // SendPwmDutyCyclesConfiguration_EvvarixNw.
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, 4, 20, ReceivePwmDutyCyclesConfiguration_Evvarix, node);
    }

    /// <summary>
    /// Writes the coded light offsets. Offsets up to 50% go to the PWM memory bank,
    /// offsets above 50% go to the RCO memory bank.
    /// </summary>
    /// <param name="offsets">The list of offsets</param>
    /// <param name="node">The network node</param>
    protected override void WriteCodedLightOffsets(List<PwmOffsets_Evvarix> offsets, NetworkNode node)
    {
        byte address = 0;

        // The bank is chosen once, from the brightness of the last entry only. Every offset in the
        // list is then written to that bank, so a caller must not mix 10–50 % and 60–100 % entries
        // in one list. An empty list throws from Last() before anything is unlocked.
        if (offsets.Last().PWM_Setbrightness <= 50)
        {
            UnlockMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, node);

            foreach (PwmOffsets_Evvarix offset in offsets)
            {
                // Each brightness step owns a 50 byte block, starting at byte 4. It holds five
                // fields of five big-endian shorts, so each field is 10 bytes. For example, 30 %
                // gives 4 + 2 * 50 = 104, and its fields start at 104, 114, 124, 134 and 144.
                address = (byte)(4 + (offset.PWM_Setbrightness / 10 - 1) * 50);
                SendPWMConfigByteArray(offset.PWM_DeltaG0, address, node, (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_DeltaB, (byte)(address + 10), node, (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_Delta_RG_Start, (byte)(address + 20), node, (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_Delta_RG_End, (byte)(address + 30), node, (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_DeltaR, (byte)(address + 40), node, (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex);
            }

            LockMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, node);
        }
        else
        {
            UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, node);

            foreach (PwmOffsets_Evvarix offset in offsets)
            {
                // Here 60 % maps to slot 0, so this bank uses the same layout as the lower one.
                // For example, 100 % gives 4 + 4 * 50 = 204, and its last field starts at 244,
                // which still fits in a byte.
                address = (byte)(4 + (offset.PWM_Setbrightness / 10 - 6) * 50);
                SendPWMConfigByteArray(offset.PWM_DeltaG0, address, node, (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_DeltaB, (byte)(address + 10), node, (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_Delta_RG_Start, (byte)(address + 20), node, (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_Delta_RG_End, (byte)(address + 30), node, (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex);
                SendPWMConfigByteArray(offset.PWM_DeltaR, (byte)(address + 40), node, (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex);
            }

            LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, node);
        }
    }

    /// <summary>
    /// Requests the offsets for 10% to 50% for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    /// <param name="percent">The percentage (10, 20, 30, 40 or 50)</param>
    protected override void ReadPercentOffsetsBank25(NetworkNode node, int percent)
    {
        byte length = 50;
        // This uses the same slot arithmetic as WriteCodedLightOffsets, so a read returns exactly
        // one 50 byte step. A percent that is not a multiple of 10 in the 10–50 range matches no
        // case, and nothing is requested.
        byte address = (byte)(4 + (percent / 10 - 1) * length);

        switch (percent)
        {
            case 10:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, address, length, ReceiveInitialOffsets_10_Percent_Evvarix, node);
                break;
            case 20:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, address, length, ReceiveInitialOffsets_20_Percent_Evvarix, node);
                break;
            case 30:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, address, length, ReceiveInitialOffsets_30_Percent_Evvarix, node);
                break;
            case 40:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, address, length, ReceiveInitialOffsets_40_Percent_Evvarix, node);
                break;
            case 50:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, address, length, ReceiveInitialOffsets_50_Percent_Evvarix, node);
                break;
        }
    }

    /// <summary>
    /// Requests the offsets for 60% to 100% for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    /// <param name="percent">The percentage (60, 70, 80, 90 or 100)</param>
    protected override void ReadPercentOffsetsBank26(NetworkNode node, int percent)
    {
        byte length = 50;
        // 60 % maps to address 4 and 100 % to 204 in the RCO bank. A percent outside 60–100
        // matches no case, and nothing is requested.
        byte address = (byte)(4 + (percent / 10 - 6) * length);

        switch (percent)
        {
            case 60:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, address, length, ReceiveInitialOffsets_60_Percent_Evvarix, node);
                break;
            case 70:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, address, length, ReceiveInitialOffsets_70_Percent_Evvarix, node);
                break;
            case 80:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, address, length, ReceiveInitialOffsets_80_Percent_Evvarix, node);
                break;
            case 90:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, address, length, ReceiveInitialOffsets_90_Percent_Evvarix, node);
                break;
            case 100:
                ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, address, length, ReceiveInitialOffsets_100_Percent_Evvarix, node);
                break;
        }
    }

    /// <summary>
    /// Writes the configuration word and adds it to the configuration CRC
    /// </summary>
    /// <param name="data">The configuration word</param>
    /// <param name="node">The network node</param>
    protected override void ProcessConfigurationWord(ushort data, NetworkNode node)
    {
        byte[] bytes = ConvertAddressBytes(data);

        _calculateConfigurationCrc.AddRange(bytes);
        // The bank is unlocked and locked again around this single write, so the configuration
        // word can be written on its own, outside the duty-cycle sequence.
        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
        WriteMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightConfigurationWordAddress, bytes, node);
        LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
    }

    /// <summary>
    /// Requests the configuration word for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadConfigurationWord(NetworkNode node)
    {
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightConfigurationWordAddress, 2, ReceiveConfigurationWord_Evvarix, node);
    }

    /// <summary>
    /// Writes the status word and adds it to the configuration CRC
    /// </summary>
    /// <param name="data">The status word</param>
    /// <param name="node">The network node</param>
    protected override void ProcessStatusWord(ushort data, NetworkNode node)
    {
        byte[] bytes = ConvertAddressBytes(data);

        _calculateConfigurationCrc.AddRange(bytes);
        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
        WriteMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightStatusWordAddress, bytes, node);
        LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
    }

    /// <summary>
    /// Requests the status word for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadStatusWord(NetworkNode node)
    {
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightStatusWordAddress, 2, ReceiveStatusWord_Evvarix, node);
    }

    /// <summary>
    /// Requests the single byte stored at the configuration CRC address for the given <paramref name="node"/>
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadDeviceId(NetworkNode node)
    {
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightConfAddress48, 1, ReceiveDeviceId_Evvarix, node);
    }

    /// <summary>
    /// Clears the data collected for the configuration CRC
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        // Replacing the list starts a fresh CRC, and bytes from earlier writes no longer count.
        _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// Calculates and writes the configuration CRC
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void CommitConfigurationCrc(NetworkNode node)
    {
        // The CRC covers only the bytes collected since the last ResetConfigurationCrc. If no
        // configuration write happened in between, it is computed over an empty array.
        byte configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
        // unlock the memory bank
        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);

        // The CRC is written at the same address that ReadDeviceId reads, so reading the device id
        // afterwards returns this CRC byte.
        WriteMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, (byte)BitArguments.CodedLightConfAddress48, new byte[1] { configurationCrc }, node);

        LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigurationMemoryBankIndex, node);
    }

    /// <summary>
    /// Requests the CRC of the offsets from 10% to 50%
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadCrcOffset10To50(NetworkNode node)
    {
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, (byte)BitArguments.CodedLightOffsetsCrcAddress, 1, ReceiveOffset10To50Crc_Evvarix, node);
    }

    /// <summary>
    /// Clears the data collected for the CRC of the offsets from 10% to 50%
    /// </summary>
    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Calculates and writes the CRC of the offsets from 10% to 50%
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void CommitOffset10To50Crc(NetworkNode node)
    {
        // The CRC covers every 10 byte block passed through SendPWMConfigByteArray for the PWM
        // bank since the last reset, in write order.
        byte offsetCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, node);
        WriteMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, (byte)BitArguments.CodedLightOffsetsCrcAddress, new byte[1] { offsetCrc }, node);
        LockMemoryBank((ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex, node);
    }

    /// <summary>
    /// Requests the CRC of the offsets from 60% to 100%
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadCrcOffset60To100(NetworkNode node)
    {
        ReadMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, (byte)BitArguments.CodedLightOffsetsCrcAddress, 1, ReceiveOffset60To100Crc_Evvarix, node);
    }

    /// <summary>
    /// Clears the data collected for the CRC of the offsets from 60% to 100%
    /// </summary>
    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Calculates and writes the CRC of the offsets from 60% to 100%
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void CommitOffset60To100Crc(NetworkNode node)
    {
        // The CRC covers every 10 byte block passed through SendPWMConfigByteArray for the RCO
        // bank since the last reset, in write order.
        byte offsetCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        UnlockMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, node);
        WriteMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, (byte)BitArguments.CodedLightOffsetsCrcAddress, new byte[1] { offsetCrc }, node);
        LockMemoryBank((ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex, node);
    }

    /// <summary>
    /// Converts the data value to corresponding bytes array.
    /// </summary>
    /// <param name="data">ushort value</param>
    /// <returns>The high byte followed by the low byte</returns>
    private static byte[] ConvertAddressBytes(ushort data)
    {
        // The high byte comes first, so 0x1234 becomes { 0x12, 0x34 }. All readers in this class
        // reassemble words in the same big-endian order.
        byte[] response = new byte[2];
        response[1] = (byte)(data & 0xFF);
        response[0] = (byte)((data >> 8) & 0xFF);

        return response;
    }


    /// <summary>
    /// Converts five offset values to a byte array, adds it to the CRC of its memory bank and writes it.
    /// </summary>
    /// <param name="data">The offset values</param>
    /// <param name="address">The start address</param>
    /// <param name="node">The network node</param>
    /// <param name="memoryBank">The memory bank</param>
    private void SendPWMConfigByteArray(short[] data, byte address, NetworkNode node, ushort memoryBank)
    {

        // The range check runs over every entry before any byte is built or sent, so an
        // out-of-range value throws and this block of ten bytes is never written. Blocks written
        // earlier in the same call have already been sent.
        if (data.Any(value => value < (int)BitArguments.CodedLightPwmOffsetMinValue || value > (int)BitArguments.CodedLightPwmOffsetMaxValue))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "PWM Configuration Values", "Outside Range"));


        byte[] bytes = new byte[10];
        // Only the first five values are written, and a shorter array throws
        // IndexOutOfRangeException. Negative values keep their two's-complement bits, so -2 is
        // written as 0xFF, 0xFE.
        for (int i = 0; i < 5; i++)
        {
            bytes[2 * i] = (byte)(data[i] >> 8 & 0xFF);
            bytes[2 * i + 1] = (byte)(data[i] & 0xFF);
        }

        // A block is added to the CRC list of its own bank only. A bank index that is neither of
        // these two is still written but counted in no CRC.
        if (memoryBank == (ushort)BitArguments.CodedLightPwmPwmMemoryBankIndex)
            _calculateOffset10To50Crc.AddRange(bytes);
        if (memoryBank == (ushort)BitArguments.CodedLightPwmConfigateRcoMemoryBankIndex)
            _calculateOffset60To100Crc.AddRange(bytes);

        // The write happens after the CRC bytes are recorded, so the recorded bytes are exactly
        // what is sent.
        WriteMemoryBank(memoryBank, address, bytes, node);
    }

    /// <summary>
    /// Receives the pwm duty cycles configuration from <param cref="message"> for 10% to 100%.
    /// </summary>
    /// <param name="message"></param>
    private void ReceivePwmDutyCyclesConfiguration_Evvarix(CommunicationMessage message)
    {
        List<PwmDutyCycle_Evvarix> dutyCycles = new List<PwmDutyCycle_Evvarix>();
        int dutyCycleOrder = 0;
        int fetchMemoryBankAddressOrder = 0;

        while (dutyCycleOrder < 10)
        {
            // Words are unsigned here. Pairs are read high byte first, and entry n is labelled (n
            // + 1) * 10 %. The message must hold at least 20 bytes.
            ushort redChannelAddress = (ushort)((message.Data[fetchMemoryBankAddressOrder] << 8) + message.Data[1 + fetchMemoryBankAddressOrder]);

            dutyCycles.Add(
                    new PwmDutyCycle_Evvarix((byte)(dutyCycleOrder * 10 + 10))
                    {
                        RedChannelAddress = redChannelAddress
                    }
                );

            fetchMemoryBankAddressOrder += 2;
            dutyCycleOrder++;
        }
        OnPwmDutyCyclesConfigurationReceived(dutyCycles);
    }

    /// <summary>
    /// Receives the pwm 10% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_10_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets10 = ReceiveInitialOffsets(message, 10);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets10Percent, offsets10);
    }

    /// <summary>
    /// Receives the pwm 20% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_20_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets20 = ReceiveInitialOffsets(message, 20);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets20Percent, offsets20);
    }

    /// <summary>
    /// Receives the pwm 30% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_30_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets30 = ReceiveInitialOffsets(message, 30);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets30Percent, offsets30);
    }

    /// <summary>
    /// Receives the pwm 40% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_40_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets40 = ReceiveInitialOffsets(message, 40);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets40Percent, offsets40);
    }

    /// <summary>
    /// Receives the pwm 50% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_50_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets50 = ReceiveInitialOffsets(message, 50);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets50Percent, offsets50);
    }

    /// <summary>
    /// Receives the pwm 60% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_60_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets60 = ReceiveInitialOffsets(message, 60);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets60Percent, offsets60);
    }

    /// <summary>
    /// Receives the pwm 70% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_70_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets70 = ReceiveInitialOffsets(message, 70);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets70Percent, offsets70);
    }

    /// <summary>
    /// Receives the pwm 80% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_80_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets80 = ReceiveInitialOffsets(message, 80);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets80Percent, offsets80);
    }

    /// <summary>
    /// Receives the pwm 90% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_90_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets90 = ReceiveInitialOffsets(message, 90);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets90Percent, offsets90);
    }

    /// <summary>
    /// Receives the pwm 100% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveInitialOffsets_100_Percent_Evvarix(CommunicationMessage message)
    {
        PwmOffsets_Evvarix offsets100 = ReceiveInitialOffsets(message, 100);
        OnCodedLightPwmOffsetsReceived_Evvarix(FeatureSet.CodedLightPwm.PwmOffsets100Percent, offsets100);
    }

    private PwmOffsets_Evvarix ReceiveInitialOffsets(CommunicationMessage message, int percent)
    {
        int fetchMemoryBankAddress = 0;

        // Field offsets 0, 10, 20, 30 and 40 mirror the write layout in WriteCodedLightOffsets
        // relative to the start of the 50 byte slot.
        short[] deltaG0_Evvarix = inttotal(message, fetchMemoryBankAddress);
        short[] deltaB_Evvarix = inttotal(message, fetchMemoryBankAddress + 10);
        short[] deltaRgStart = inttotal(message, fetchMemoryBankAddress + 20);
        short[] deltaRgEnd = inttotal(message, fetchMemoryBankAddress + 30);
        short[] deltaR = inttotal(message, fetchMemoryBankAddress + 40);

        return new PwmOffsets_Evvarix((byte)percent)
        {
            PWM_DeltaG0 = deltaG0_Evvarix,
            PWM_DeltaB = deltaB_Evvarix,
            PWM_Delta_RG_Start = deltaRgStart,
            PWM_Delta_RG_End = deltaRgEnd,
            PWM_DeltaR = deltaR
        };
    }

    /// <summary>
    /// Reads five big-endian short values from the message data.
    /// </summary>
    /// <param name="message">The received message</param>
    /// <param name="index">The index of the first byte</param>
    /// <returns>The five values</returns>
    private short[] inttotal(CommunicationMessage message, int index)
    {
        short[] Pwm_Evvarix = new short[5];
        int count = 0;
        int fetchMemoryBankAddress = index;

        while (count < 5)
        {
            // The cast to short restores the sign, so 0xFF, 0xFE reads back as -2 and matches what
            // SendPWMConfigByteArray wrote. The message must hold index + 10 bytes.
            Pwm_Evvarix[count] = (short)((message.Data[fetchMemoryBankAddress] << 8) + message.Data[fetchMemoryBankAddress + 1]);

            fetchMemoryBankAddress += 2;
            count += 1;
        }
        return Pwm_Evvarix;
    }

    /// <summary>
    /// Receives the configuration word from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveConfigurationWord_Evvarix(CommunicationMessage message)
    {
        // The first byte is the high byte, matching ConvertAddressBytes.
        ushort configurationWord = (ushort)((message.Data[0] << 8) + message.Data[1]);
        OnConfigurationWordReceived_Evvarix(configurationWord);
    }

    /// <summary>
    /// Receives the status word from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveStatusWord_Evvarix(CommunicationMessage message)
    {
        ushort statusWord = (ushort)((message.Data[0] << 8) + message.Data[1]);
        OnStatusWordReceived_Evvarix(statusWord);
    }

    /// <summary>
    /// Receives the device id byte from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveDeviceId_Evvarix(CommunicationMessage message)
    {
        OnDeviceIdReceived_Evvarix(message.Data[0]);
    }

    /// <summary>
    /// Receives the CRC of the offsets from 10% to 50% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveOffset10To50Crc_Evvarix(CommunicationMessage message)
    {
        OnOffset10To50CrcReceived_Evvarix(message.Data[0]);
    }

    /// <summary>
    /// Receives the CRC of the offsets from 60% to 100% from <param cref="message">.
    /// </summary>
    /// <param name="message"></param>
    private void ReceiveOffset60To100Crc_Evvarix(CommunicationMessage message)
    {
        OnOffset60To100CrcReceived_Evvarix(message.Data[0]);
    }

    #endregion
}
