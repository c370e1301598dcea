/*
 * Reads and writes a lighting device's PWM duty cycle table, per-percent offset tables and two
 * configuration values through three memory banks, and keeps an 8-bit CRC for each bank over the
 * bytes written to it. The write paths unlock a bank, write big-endian bytes at an address derived
 * from a percent value, and lock the bank again, while appending the same bytes to one of three
 * private byte lists. A reset method starts a list afresh, and a finalize method computes the CRC
 * of the bytes gathered since then and stores it as one byte at that bank's CRC address, so the
 * writes belong between a reset and its finalize. Each read passes a callback that decodes the
 * reply with the same layout the writes use and hands the values to base-class handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// The overrides define only bank numbers, addresses and byte layout for the generic program; the
/// caller decides when and in which order they run.
/// </summary>
internal class PwmOffsetConfigurator : FeatureGenericProgram
{
    /// <summary>Internal List to compute CRC over relevant Parameters.</summary>
    private List<byte> CalculateConfigurationCrc { get; set; }

    // Internal List to compute CRC for offsets 10 - 50 Percent.
    private List<byte> CalculateOffset10To50Crc { get; set; }

    // Internal List to compute CRC for offsets 60 - 100 Percent.
    private List<byte> CalculateOffset60To100Crc { get; set; }

    /// <summary>
    /// The communication manager goes to the base class, which supplies the Unlock, Write, Read and
    /// Lock bank calls used throughout.
    /// </summary>
    public PwmOffsetConfigurator(ICommunicationManager commManager)
        : base(commManager)
    {
        // The lists are created here so the write methods can append to them even if no reset
        // method has run yet.
        CalculateConfigurationCrc = new List<byte>();
        CalculateOffset10To50Crc = new List<byte>();
        CalculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// This function returns the memory banks which are used by this feature set.
    /// This is necessary to open the accessmodules for these memory banks.
    /// </summary>
    /// <returns>
    /// List of memory banks. Should contain the equivalent of {FeatureSetAccessModule, FeatureSetUser1AccessModule, FeatureSetUser2AccessModule}. (eg. {CodedLightPwm_PublicAccessModule, CodedLightPwm_ManufacturerAccessModule, CodedLightPwm_ServiceAccessModule})
    /// </returns>
    public override List<ushort> UsedMemoryBanks() =>
        new List<ushort>
        {
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
            (ushort)CodedLightPwmMemoryBank.ServiceAccessModule
        };

    /// <summary>Write Configurationdata into the Devices.</summary>
    /// <param name="dutyCycles">Configuration Values.</param>
    /// <param name="node">Target Node.</param>
    protected override void FgpWriteConfiguration(
        List<DutyCycles> dutyCycles,
        NetworkNode node)
    {
        // Action.
        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);

        // Write config.
        foreach (DutyCycles dutyCycle in dutyCycles)
        {
            // The reading becomes two bytes, high byte first, by way of CreateDataArray.
            byte[] data = CreateDataArray(dutyCycle.Reading);
            // Each duty cycle takes two bytes from address 4 upward, indexed by percent / 10: 10%
            // goes to 4, 50% to 4 + 4*2 = 12, and 100% to 4 + 9*2 = 22, which is the 20-byte span
            // that ReadDutyCycleBank reads back.
            byte address = (byte)(4 + ((dutyCycle.Percent / 10) - 1) * 2);

            // Bytes are appended in list order, so the configuration CRC depends on the order of
            // dutyCycles as well as on the values.
            CalculateConfigurationCrc.AddRange(data);
            WriteMemoryBank(
                (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
                address,
                data,
                node);
        }

        // One unlock and lock pair covers the whole list rather than each entry.
        LockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);
    }

    /// <summary>Read Configurationdata from the Devices.</summary>
    /// <param name="node">Target Node.</param>
    protected override void ReadDutyCycleBank(NetworkNode node)
    {
        // Get Configuration.
        ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            4,
            20,
            HandleDutyCycleConfigurationDataReadCallback,
            node);
    }

    /// <summary>Write offset configurationdata into the Devices.</summary>
    /// <param name="offsets">Configuration Values.</param>
    /// <param name="node">Target Node.</param>
    protected override void WriteOffsetsToBanks(
        List<PwmOffset> offsets,
        NetworkNode node)
    {
        #region write offset10To50Percent
        // The bank is chosen from the last entry alone: a percent of 50 or less selects the
        // manufacturer bank and anything higher the service bank, and every entry in the list is
        // then written to that one bank with that bank's address formula. An empty list makes
        // Last() throw InvalidOperationException before any bank is unlocked.
        if (offsets.Last().Percent <= 50)
        {
            // The bank stays unlocked for all five blocks of every entry.
            UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule, node);

            foreach (PwmOffset offset in offsets)
            {
                // Each percent owns a 50-byte record: 10% starts at 4, 20% at 54, 30% at 104, 40%
                // at 154 and 50% at 204, so the last block of 50% ends at byte 253 and still fits
                // the byte address.
                byte address = (byte)(4 + ((offset.Percent / 10) - 1) * 50);

                // The helper range-checks the five values, packs them into 10 bytes, adds them to
                // the CRC list that belongs to this bank and writes them.
                this.HandleOffset10To50PercentWrite(
                    offset.Offset10Percent,
                    address,
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    node);

                // Blocks are 10 bytes apart because each holds five 2-byte values.
                this.HandleOffset10To50PercentWrite(
                    offset.Offset20Percent,
                    (byte)(address + 10),
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset30Percent,
                    (byte)(address + 20),
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset40Percent,
                    (byte)(address + 30),
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset50Percent,
                    (byte)(address + 40),
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    node);
            }

            // If a range check throws inside the loop, this line is not reached, and the blocks
            // sent before the throw stay written and counted in the CRC list.
            LockMemoryBank((ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule, node);
        }
        #endregion write offset10To50Percent

        #region write offset60To100Percent
        else
        {
            // Offsets for 60% to 100% live in the service bank with the same record layout as the
            // manufacturer bank.
            UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.ServiceAccessModule, node);

            foreach (PwmOffset offset in offsets)
            {
                // Subtracting 6 makes 60% start at address 4 as 10% does in the other bank: 60%
                // goes to 4, 70% to 54 and 100% to 4 + 4*50 = 204.
                byte address = (byte)(4 + ((offset.Percent / 10) - 6) * 50);

                // The same helper serves this bank; its switch adds these bytes to the 60-100 CRC
                // list instead.
                this.HandleOffset10To50PercentWrite(
                    offset.Offset10Percent,
                    address,
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset20Percent,
                    (byte)(address + 10),
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset30Percent,
                    (byte)(address + 20),
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset40Percent,
                    (byte)(address + 30),
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    node);

                this.HandleOffset10To50PercentWrite(
                    offset.Offset50Percent,
                    (byte)(address + 40),
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    node);
            }

            // The same skip applies here when a range check throws.
            LockMemoryBank((ushort)CodedLightPwmMemoryBank.ServiceAccessModule, node);
        }
        #endregion write offset60To100Percent
    }

    /// <summary>Read Offset10To50 configurationdata from the Devices.</summary>
    /// <param name="node">Target Node.</param>
    /// <param name="percent">Percent Value.</param>
    protected override void ReadPwmOffsetsBank25ByPercent(NetworkNode node, int percent)
    {
        // Fifty bytes is one full percent record: five blocks of five 2-byte values.
        byte length = 50;
        // The address uses the same formula as the write, so 30% reads from 4 + 2*50 = 104. It is
        // worked out for every percent but used only inside a matching case.
        byte address = (byte)(4 + ((percent / 10) - 1) * length);

        // Only 10, 20, 30, 40 and 50 match a case; any other percent starts no read, so no
        // callback ever fires for it.
        switch (percent)
        {
            #region available percental offsets
            // The cases differ only in the callback, and the callback is what fixes the percent
            // under which the reply is parsed.
            case 10:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets10PercentCallback,
                    node);
                break;

            case 20:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets20PercentCallback,
                    node);
                break;

            case 30:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets30PercentCallback,
                    node);
                break;

            case 40:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets40PercentCallback,
                    node);
                break;

            case 50:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets50PercentCallback,
                    node);
                break;
            #endregion available percental offsets
        }
    }

    /// <summary>Read Offset60To100 configurationdata from the Devices.</summary>
    /// <param name="node">Target Node.</param>
    /// <param name="percent">Percent Value.</param>
    protected override void ReadPwmOffsetsBank26ByPercent(NetworkNode node, int percent)
    {
        // One 50-byte record per percent, as in the manufacturer bank.
        byte length = 50;
        // Here 60% reads from 4, 80% from 4 + 2*50 = 104 and 100% from 204, matching
        // WriteOffsetsToBanks.
        byte address = (byte)(4 + ((percent / 10) - 6) * length);

        // Only 60, 70, 80, 90 and 100 match a case; other percents start no read.
        switch (percent)
        {
            #region available percental offsets
            case 60:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets60PercentCallback,
                    node);
                break;

            case 70:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets70PercentCallback,
                    node);
                break;

            case 80:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets80PercentCallback,
                    node);
                break;

            case 90:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets90PercentCallback,
                    node);
                break;

            case 100:
                this.ReadMemoryBank(
                    (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
                    address,
                    length,
                    this.HandleMemoryDataReadOffsets100PercentCallback,
                    node);
                break;
            #endregion available percental offsets
        }
    }

    /// <summary>Writes a configuration value and adds it to the configuration CRC.</summary>
    /// <param name="data">Configuration value to write.</param>
    /// <param name="node">Target Node.</param>
    protected override void ProcessConfigurationCrcBank(ushort data, NetworkNode node)
    {
        // The value is split high byte first, so 0x0102 becomes {0x01, 0x02}.
        byte[] returnData = CreateDataArray(data);
        // These two bytes join the same list as the duty cycle bytes, in call order, so the
        // configuration CRC depends on the order in which the write methods ran since the last
        // reset.
        CalculateConfigurationCrc.AddRange(returnData);

        // Unlike the offset writes, this method unlocks and locks the bank for its single two-byte
        // write.
        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);

        // ReadConfigurationCrcBank reads the same two bytes back from this address.
        WriteMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleConfigurationAddress,
            returnData,
            node);

        LockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);
    }

    /// <summary>Reads the configuration value.</summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadConfigurationCrcBank(NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleConfigurationAddress,
            2,
            this.HandleMemoryDataReadConfigurationValueCallback,
            node);

    /// <summary>Writes a duty cycle value and adds it to the configuration CRC.</summary>
    /// <param name="data">Value to write.</param>
    /// <param name="node">Target Node.</param>
    protected override void ProcessDutyCycleCrcBank(ushort data, NetworkNode node)
    {
        // Same pattern as ProcessConfigurationCrcBank, but the value goes to the duty cycle
        // address, which ReadConfigurationBank28 reads back.
        byte[] returnData = CreateDataArray(data);
        // The configuration CRC list collects bytes from FgpWriteConfiguration,
        // ProcessConfigurationCrcBank and this method alike.
        CalculateConfigurationCrc.AddRange(returnData);

        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);

        WriteMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleDutyCycleAddress,
            returnData,
            node);

        LockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);
    }

    /// <summary>Reads the duty cycle value.</summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadConfigurationBank28(NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleDutyCycleAddress,
            2,
            this.HandleMemoryDataReadDutyCycleValueCallback,
            node);

    /// <summary>Reads the Configuration Crc.</summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadConfigurationBank29(NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleCrcAddress,
            1,
            this.HandleMemoryDataReadConfigurationCrcCallback,
            node);

    /// <summary>Resets the configuration Crc data.</summary>
    protected override void ResetConfigurationCrc() =>
        CalculateConfigurationCrc = new List<byte>();

    /// <summary>Handles the Write configuration Crc.</summary>
    /// <param name="node">Network node.</param>
    protected override void FinalizeConfigurationCrc(NetworkNode node)
    {
        // The CRC covers every byte appended since the last ResetConfigurationCrc, or since
        // construction. The list is not cleared here, so finalizing twice without a reset covers
        // the old bytes again plus any new ones.
        byte crc =
            Calculation.Calculate8BitPolynomialCrcWithInversedOutput(
                CalculateConfigurationCrc.ToArray());

        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);

        // One CRC byte is stored, and ReadConfigurationBank29 reads back exactly that one byte.
        WriteMemoryBank(
            (ushort)CodedLightPwmMemoryBank.PublicAccessModule,
            (byte)CodedLightPwmValue.PublicAccessModuleCrcAddress,
            new byte[] { crc },
            node);

        LockMemoryBank((ushort)CodedLightPwmMemoryBank.PublicAccessModule, node);
    }

    /// <summary>Reads the Offset 10 To 50 Percent Configuration Crc.</summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadCrcSelectorBank25(NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
            (byte)CodedLightPwmValue.ManufacturerAccessModuleCrcAddress,
            1,
            this.HandleMemoryDataReadOffset10To50CrcCallback,
            node);

    /// <summary>Resets the Offset 10 To 50 Percent Crc data.</summary>
    protected override void HandleWriteOffsetConfigurationCrc() =>
        CalculateOffset10To50Crc = new List<byte>();

    /// <summary>Handles the Offset 10 To 50 Percent Write configuration Crc.</summary>
    /// <param name="node">Network node.</param>
    protected override void FinalizeOffset10To50Crc(NetworkNode node)
    {
        // Calculate Crc.
        byte crc =
            Calculation.Calculate8BitPolynomialCrcWithInversedOutput(
                CalculateOffset10To50Crc.ToArray());

        // Unblock memory bank.
        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule, node);

        // Write Crc.
        WriteMemoryBank(
            (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule,
            (byte)CodedLightPwmValue.ManufacturerAccessModuleCrcAddress,
            new byte[] { crc },
            node);

        // Block memory bank.
        LockMemoryBank((ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule, node);
    }

    /// <summary>Reads the Offset 60 To 100 Percent Configuration Crc.</summary>
    /// <param name="node">Network Node.</param>
    protected override void ReadCrcSelectorBank26(NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
            (byte)CodedLightPwmValue.ServiceAccessModuleCrcAddress,
            1,
            this.HandleMemoryDataReadOffset60To100CrcCallback,
            node);

    /// <summary>Resets the Offset 60 To 100 Percent Crc data.</summary>
    protected override void HandleWriteOffsetConfiguration60To100Crc() =>
        CalculateOffset60To100Crc = new List<byte>();

    /// <summary>Handles the Offset 60 To 100 Percent Write configuration Crc.</summary>
    /// <param name="node">Network node.</param>
    protected override void FinalizeOffset60To100Crc(
        NetworkNode node)
    {
        // The CRC covers the 60-100 list as filled by HandleOffset10To50PercentWrite since
        // HandleWriteOffsetConfiguration60To100Crc last replaced it.
        byte crc =
            Calculation.Calculate8BitPolynomialCrcWithInversedOutput(
                CalculateOffset60To100Crc.ToArray());

        UnlockMemoryBank((ushort)CodedLightPwmMemoryBank.ServiceAccessModule, node);

        // The byte goes to the service bank's own CRC address, which ReadCrcSelectorBank26 reads
        // back.
        WriteMemoryBank(
            (ushort)CodedLightPwmMemoryBank.ServiceAccessModule,
            (byte)CodedLightPwmValue.ServiceAccessModuleCrcAddress,
            new byte[] { crc },
            node);

        LockMemoryBank((ushort)CodedLightPwmMemoryBank.ServiceAccessModule, node);
    }

    /// <summary>Converts one value into the device structure.</summary>
    /// <param name="data">Configuration value to write.</param>
    private static byte[] CreateDataArray(ushort data)
    {
        // The layout is big-endian: 500 = 0x01F4 becomes {0x01, 0xF4}. The read callbacks undo
        // this with (Data[0] << 8) + Data[1].
        byte[] returnData = new byte[2];
        // The mask keeps only the eight bits that remain after the shift.
        returnData[0] = (byte)((data >> 8) & 0xFF);
        returnData[1] = (byte)(data & 0xFF);

        return returnData;
    }

    /// <summary>Writes new offset values into the device structure and calculates CRC.</summary>
    /// <param name="data">New Values to write.</param>
    /// <param name="address">RAM address to write.</param>
    /// <param name="memoryBank">MemoryBank to write.</param>
    /// <param name="node">Targetnode.</param>
    private void HandleOffset10To50PercentWrite(
        short[] data,
        byte address,
        ushort memoryBank,
        NetworkNode node)
    {
        // Pre conditions
        if (data.Any(value => (value > CodedLightPwmValue.MaximumPwmOffsetValue) ||
            (value < CodedLightPwmValue.MinimumPwmOffsetValue)))
        {
            // Every element of data is checked before any byte is built, so one out-of-range value
            // leaves this block unwritten and out of the CRC. Blocks written earlier in the same
            // loop stay written.
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                CodedLightPwmValue.OffsetName,
                CodedLightPwmValue.OffsetSessionName));
        }

        // Action
        // create transmitting array
        byte[] returnData = new byte[10];

        // write offset data into response
        returnData[0] = (byte)((data[0] >> 8) & 0xFF);
        // Only the first five values are packed, so an array with fewer than five elements throws
        // IndexOutOfRangeException here. For a negative short the shift is arithmetic and the
        // masks give two's complement bytes: -10 = 0xFFF6 becomes {0xFF, 0xF6}.
        returnData[1] = (byte)(data[0] & 0xFF);
        returnData[2] = (byte)((data[1] >> 8) & 0xFF);
        returnData[3] = (byte)(data[1] & 0xFF);
        returnData[4] = (byte)((data[2] >> 8) & 0xFF);
        returnData[5] = (byte)(data[2] & 0xFF);
        returnData[6] = (byte)((data[3] >> 8) & 0xFF);
        returnData[7] = (byte)(data[3] & 0xFF);
        returnData[8] = (byte)((data[4] >> 8) & 0xFF);
        returnData[9] = (byte)(data[4] & 0xFF);

        // The bank decides which CRC list receives the bytes. Any other bank number adds them to
        // neither list but still writes them.
        switch (memoryBank)
        {
            // Manufacturer bank blocks feed the CRC that FinalizeOffset10To50Crc stores.
            case (ushort)CodedLightPwmMemoryBank.ManufacturerAccessModule:
                CalculateOffset10To50Crc.AddRange(returnData);
                break;
            // Service bank blocks feed the CRC that FinalizeOffset60To100Crc stores.
            case (ushort)CodedLightPwmMemoryBank.ServiceAccessModule:
                CalculateOffset60To100Crc.AddRange(returnData);
                break;
        }

        // call write
        this.WriteMemoryBank(
            memoryBank,
            address,
            returnData,
            node);
    }

    /// <summary>Handles the ConfigurationDataRead.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleDutyCycleConfigurationDataReadCallback(CommunicationMessage message)
    {
        // The reply is the 20 bytes requested by ReadDutyCycleBank, read as ten big-endian values,
        // so Data must hold at least 20 bytes.
        int dutyCycleCount = 10;
        List<DutyCycles> dutyCycles = new List<DutyCycles>();

        int dataIndex = 0;
        int configIndex = 0;

        // Entry i comes from bytes 2i and 2i+1 and gets percent 10i + 10. For example, bytes 6 and
        // 7 give 40%, which is the value FgpWriteConfiguration stored at 4 + 3*2 = 10.
        while (configIndex < dutyCycleCount)
        {
            // Calculate Raw value
            ushort readValue = (ushort)((message.Data[dataIndex] << 8) +
                message.Data[1 + dataIndex]);

            // Save
            dutyCycles.Add(new DutyCycles((byte)((configIndex * 10) + 10))
            {
                // Reading is taken from the reply as a raw ushort, without any range check.
                Reading = readValue
            });

            // Update pointers
            dataIndex += 2;
            // The loop stops after ten entries, so any bytes past the twentieth are ignored.
            configIndex++;
        }

        // The base class receives all ten duty cycles at once, in ascending percent order.
        this.ReadDutyCycleConfiguration(dutyCycles);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets10PercentCallback(CommunicationMessage message)
    {
        // Each percent callback parses its 50-byte record and passes it on with the table key for
        // that percent.
        PwmOffset offset = this.ParsePercentOffsets(message, 10);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets10Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets20PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 20);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets20Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets30PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 30);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets30Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets40PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 40);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets40Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets50PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 50);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets50Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets60PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 60);
        // The 60% to 100% callbacks also go through ReadOffsetTable10To50, each with its own table
        // key.
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets60Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets70PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 70);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets70Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets80PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 80);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets80Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets90PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 90);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets90Percent, offset);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffsets100PercentCallback(CommunicationMessage message)
    {
        PwmOffset offset = this.ParsePercentOffsets(message, 100);
        this.ReadOffsetTable10To50(CodedLightPwm.PwmOffsets100Percent, offset);
    }

    /// <summary>Parses the offsets of one percent entry.</summary>
    /// <param name="message">Requestanswer.</param>
    /// <param name="percent">Percent Value.</param>
    private PwmOffset ParsePercentOffsets(CommunicationMessage message, int percent)
    {
        // Offsets are relative to the start of the 50-byte reply, not to the bank address.
        int dataIndex = 0;

        // The blocks start at 0, 10, 20, 30 and 40, mirroring address + 0 to + 40 in
        // WriteOffsetsToBanks.
        short[] offset10Percent = this.ReadOffsetArray(message, dataIndex);
        short[] offset20Percent = this.ReadOffsetArray(message, dataIndex + 10);
        short[] offset30Percent = this.ReadOffsetArray(message, dataIndex + 20);
        short[] offset40Percent = this.ReadOffsetArray(message, dataIndex + 30);
        short[] offset50Percent = this.ReadOffsetArray(message, dataIndex + 40);

        // The percent comes from the callback, not from the reply, and is 10 to 100 in every call
        // shown.
        return new PwmOffset((byte)percent)
        {
            Offset10Percent = offset10Percent,
            Offset20Percent = offset20Percent,
            Offset30Percent = offset30Percent,
            Offset40Percent = offset40Percent,
            Offset50Percent = offset50Percent
        };
    }

    /// <summary>Reads five offset values starting at the given index.</summary>
    /// <param name="message">Requestanswer.</param>
    /// <param name="index">Start index in the data.</param>
    private short[] ReadOffsetArray(CommunicationMessage message, int index)
    {
        // Each block holds five values, so one call consumes 10 bytes from index.
        short[] offsets = new short[5];
        int dataIndex = index;

        for (int offsetIndex = 0; offsetIndex < 5; offsetIndex++)
        {
            // Casting to short turns values at or above 0x8000 negative: 0xFF, 0xF6 gives 65526,
            // which becomes -10. This recovers the negative offsets that
            // HandleOffset10To50PercentWrite packed.
            offsets[offsetIndex] = (short)((message.Data[dataIndex] << 8) + message.Data[dataIndex + 1]);
            dataIndex += 2;
        }

        return offsets;
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadDutyCycleValueCallback(CommunicationMessage message)
    {
        // The two bytes read from the duty cycle address are joined high byte first, mirroring
        // CreateDataArray.
        ushort returnValue =
            (ushort)((message.Data[0] << 8) + message.Data[1]);

        this.HandleDutyCycleValueRead(returnValue);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadConfigurationValueCallback(CommunicationMessage message)
    {
        // The configuration value is decoded the same way from its two bytes.
        ushort returnValue =
            (ushort)((message.Data[0] << 8) + message.Data[1]);

        HandleConfigurationValueRead(returnValue);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadConfigurationCrcCallback(CommunicationMessage message)
    {
        // The configuration CRC is the single byte stored by FinalizeConfigurationCrc.
        this.HandleConfigurationCrcRead(message.Data[0]);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffset10To50CrcCallback(CommunicationMessage message)
    {
        // The manufacturer bank's single CRC byte is passed on as read.
        HandleOffset10To50CrcRead(message.Data[0]);
    }

    /// <summary>Handles the ReadData.</summary>
    /// <param name="message">Requestanswer.</param>
    private void HandleMemoryDataReadOffset60To100CrcCallback(CommunicationMessage message)
    {
        // The service bank's single CRC byte is passed on as read.
        HandleOffset60To100CrcRead(message.Data[0]);
    }
}
