using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Feature FeatureCodedLightPwm.
/// </summary>
internal class CodedLightPwmStore : MemoryBankAccessor
{
    private const int PwmConfigMemoryMap = 4;
    private const int PwmOffsetMemoryMap = 4;
    private const int WordSize = 2;
    private const int ByteShift = 8;
    private const int DutyCycleStepSize = 10;
    private const int PwmDutyCycleConfigurationSize = 10;
    private const int PwmConfigMemoryDataSize = 20;
    private const int PwmOffsetMemoryDataSize = 50;
    private const int PwmChannels = 5;
    private const int PwmChannelsDataSize = 10;
    private const int PwmMaximumDutyCycle = 50;
    private const int FirstPwmOffset10To50PageIndex = 1;
    private const int FirstPwmOffset60To100PageIndex = 6;

    private const int PwmOffset10PercentId = 10;
    private const int PwmOffset20PercentId = 20;
    private const int PwmOffset30PercentId = 30;
    private const int PwmOffset40PercentId = 40;
    private const int PwmOffset50PercentId = 50;
    private const int PwmOffset60PercentId = 60;
    private const int PwmOffset70PercentId = 70;
    private const int PwmOffset80PercentId = 80;
    private const int PwmOffset90PercentId = 90;
    private const int PwmOffset100PercentId = 100;

    /// <summary>Initializes a new instance of the <see cref="CodedLightPwmStore" /> class.</summary>
    /// <param name="commManager">The <see cref="ICommunicationManager"/> object used to communicate with remote devices.</param>
    public CodedLightPwmStore(ICommunicationManager commManager)
        : base(commManager)
    {
        // The lists start empty, so a CRC can be accumulated even before the first reset.
        _calculateConfigurationCrc = new List<byte>();
        _calculateOffset10To50Crc = new List<byte>();
        _calculateOffset60To100Crc = new List<byte>();
    }

    private static ushort PwmConfigurationMemoryBank => (ushort)ConfigValues.sb(24);

    private static ushort PwmOffsets10To50PercentMemoryBank => (ushort)ConfigValues.sb(25);

    private static ushort PwmOffsets60To100PercentMemoryBank => (ushort)ConfigValues.sb(26);

    private static byte OffsetCrc10To50Address => (byte)ConfigValues.sb(27);

    private static byte OffsetCrc60To100Address => (byte)ConfigValues.sb(28);

    private static byte CrcAddress => (byte)ConfigValues.sb(29);

    private static byte OffsetCrcAddress => (byte)ConfigValues.sb(30);

    private static int ByteMask => ConfigValues.sb(31);

    private static int PwmValueUpperLimit => ConfigValues.sb(32);

    private static int PwmValueLowerLimit => ConfigValues.sb(33);

    /// <summary>
    /// Memory banks used by this feature.
    /// </summary>
    /// <returns>List of integers that correspond to IDs of the memory banks.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // These three banks are the only ones this store addresses.
        return new List<ushort> { PwmConfigurationMemoryBank, PwmOffsets10To50PercentMemoryBank, PwmOffsets60To100PercentMemoryBank };
    }

    /// <summary>
    /// Writes the duty cycles into the specified node's Configuration Memory Bank.
    /// </summary>
    /// <param name="dutyCycles">Duty cycles to write.</param>
    /// <param name="node">Node to write memory bank into.</param>
    protected override void WriteConfigurationBank(List<DutyCycle> dutyCycles, NetworkNode node)
    {
        // The bank is unlocked once for the whole loop and locked again afterwards. If a write
        // throws, the lock call is skipped.
        UnlockMemoryBank(PwmConfigurationMemoryBank, node);

        byte memoryMapWordAddress;
        byte[] memoryMapData;
        foreach (DutyCycle pwmDutyCycle in dutyCycles)
        {
            memoryMapData = ConvertMemoryMap(pwmDutyCycle.vi);
            // Each duty cycle occupies one word, starting at word address 4. For vh = 30 the
            // address is 4 + (30 / 10 - 1) * 2 = 8. vh is expected to be a multiple of 10 in
            // 10..100, giving addresses 4..22.
            memoryMapWordAddress = (byte)(PwmConfigMemoryMap + ((pwmDutyCycle.vh / DutyCycleStepSize) - 1) * WordSize);
            // The bytes join the configuration CRC list in write order, so the final CRC depends
            // on the order of dutyCycles as well as on their values.
            _calculateConfigurationCrc.AddRange(memoryMapData);

            WriteMemoryBank(PwmConfigurationMemoryBank, memoryMapWordAddress, memoryMapData, node);
        }

        LockMemoryBank(PwmConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads from the specified node's Configuration Memory Bank.
    /// </summary>
    /// <param name="node">Node to read memory bank from.</param>
    protected override void ReadConfigurationBank(NetworkNode node)
    {
        ReadMemoryBank(PwmConfigurationMemoryBank, PwmConfigMemoryMap,
            PwmConfigMemoryDataSize, AssembleConfigPage, node);
    }

    /// <summary>
    /// Writes the offsets into the specified node's Offset Memory Banks.
    /// </summary>
    /// <param name="offsets">Offsets to write.</param>
    /// <param name="node">Node to write memory banks into.</param>
    protected override void WriteOffsetsToBanks(List<PwmOffsetEntry> offsets, NetworkNode node)
    {
        byte memoryMapWordAddress;
        byte secondMemoryMapWordAddress;

        // The bank is chosen from the last entry alone, so every entry in one call must lie on the
        // same side of 50 percent. An earlier 60 percent entry in a list ending at 40 would be
        // addressed with the 10 to 50 page index.
        if (offsets.Last().vj <= PwmMaximumDutyCycle)
        {
            UnlockMemoryBank(PwmOffsets10To50PercentMemoryBank, node);

            foreach (PwmOffsetEntry pwmOffset in offsets)
            {
                // Each duty cycle owns a 50-byte page made of five rows of five 16-bit channel
                // values. For vj = 30 the page starts at 4 + (3 - 1) * 50 = 104. The range 10..50
                // maps to 4..204, which fits in a byte.
                memoryMapWordAddress = (byte)(PwmOffsetMemoryMap + ((pwmOffset.vj / DutyCycleStepSize) - FirstPwmOffset10To50PageIndex) * PwmOffsetMemoryDataSize);

                // The five rows are written in order vk..vo, 10 bytes apart. Their bytes are
                // appended to the offset CRC list in that same order, so the reads and the CRC
                // must keep this row order.
                ConvertMemoryMap(pwmOffset.vk, memoryMapWordAddress, PwmOffsets10To50PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vl, (byte)(memoryMapWordAddress + PwmChannelsDataSize), PwmOffsets10To50PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vm, (byte)(memoryMapWordAddress + 2 * PwmChannelsDataSize), PwmOffsets10To50PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vn, (byte)(memoryMapWordAddress + 3 * PwmChannelsDataSize), PwmOffsets10To50PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vo, (byte)(memoryMapWordAddress + 4 * PwmChannelsDataSize), PwmOffsets10To50PercentMemoryBank, node);
            }

            LockMemoryBank(PwmOffsets10To50PercentMemoryBank, node);
        }
        else
        {
            UnlockMemoryBank(PwmOffsets60To100PercentMemoryBank, node);

            foreach (PwmOffsetEntry pwmOffset in offsets)
            {
                // The same layout is used in the upper bank, rebased so that 60 percent is page 0.
                // For vj = 80 the page starts at 4 + (8 - 6) * 50 = 104, and 100 percent starts at
                // 204.
                secondMemoryMapWordAddress = (byte)(PwmOffsetMemoryMap + ((pwmOffset.vj / DutyCycleStepSize) - FirstPwmOffset60To100PageIndex) * PwmOffsetMemoryDataSize);

                ConvertMemoryMap(pwmOffset.vk, secondMemoryMapWordAddress, PwmOffsets60To100PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vl, (byte)(secondMemoryMapWordAddress + PwmChannelsDataSize), PwmOffsets60To100PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vm, (byte)(secondMemoryMapWordAddress + 2 * PwmChannelsDataSize), PwmOffsets60To100PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vn, (byte)(secondMemoryMapWordAddress + 3 * PwmChannelsDataSize), PwmOffsets60To100PercentMemoryBank, node);
                ConvertMemoryMap(pwmOffset.vo, (byte)(secondMemoryMapWordAddress + 4 * PwmChannelsDataSize), PwmOffsets60To100PercentMemoryBank, node);
            }

            LockMemoryBank(PwmOffsets60To100PercentMemoryBank, node);
        }
    }

    /// <summary>
    /// Reads from the specified node's 10 to 50 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to read memory bank from.</param>
    /// <param name="percent">Duty cycle to read Memory Bank from.</param>
    protected override void ReadPwmOffsetsForPercent(NetworkNode node, int percent)
    {
        // Only 10, 20, 30, 40 and 50 trigger a read. Any other percent computes a page but returns
        // without reading. For percent 20 the page is 4 + (2 - 1) * 50 = 54.
        byte pageId = (byte)(PwmOffsetMemoryMap + ((percent / DutyCycleStepSize) - FirstPwmOffset10To50PageIndex) * PwmOffsetMemoryDataSize);
        switch (percent)
        {
            case PwmOffset10PercentId:
                ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset10To50Page, node);
                break;
            case PwmOffset20PercentId:
                ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset20To50Page, node);
                break;
            case PwmOffset30PercentId:
                ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset30To50Page, node);
                break;
            case PwmOffset40PercentId:
                ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset40To50Page, node);
                break;
            case PwmOffset50PercentId:
                ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset50To50Page, node);
                break;
        }
    }

    /// <summary>
    /// Reads from the specified node's 60 to 100 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to read memory bank from.</param>
    /// <param name="percent">Duty cycle to read Memory Bank from.</param>
    protected override void ReadPwmOffsetsForPercentBank26(NetworkNode node, int percent)
    {
        // This is rebased at 60 percent, so 60 reads page 4 and 100 reads page 204. Values outside
        // 60..100 in steps of 10 read nothing.
        byte pageId = (byte)(PwmOffsetMemoryMap + ((percent / DutyCycleStepSize) - FirstPwmOffset60To100PageIndex) * PwmOffsetMemoryDataSize);
        switch (percent)
        {
            case PwmOffset60PercentId:
                ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset60To100Page, node);
                break;
            case PwmOffset70PercentId:
                ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset70To100Page, node);
                break;
            case PwmOffset80PercentId:
                ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset80To100Page, node);
                break;
            case PwmOffset90PercentId:
                ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset90To100Page, node);
                break;
            case PwmOffset100PercentId:
                ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, pageId, PwmOffsetMemoryDataSize, AssembleOffset100To100Page, node);
                break;
        }
    }

    /// <summary>
    /// Writes the 10 to 50 percent offset CRC into the specified node's Configuration Memory Bank and adds it to the configuration CRC data.
    /// </summary>
    /// <param name="data">Data to write into Configuration Memory Bank.</param>
    /// <param name="node">Node to write Configuration Memory Bank into.</param>
    protected override void HandleBank24Command(ushort data, NetworkNode node)
    {
        byte[] memoryMap = ConvertMemoryMap(data);

        // The offset CRC word is included in the configuration CRC, so it must be written before
        // FinalizeConfigurationCrc computes the configuration CRC.
        _calculateConfigurationCrc.AddRange(memoryMap);
        UnlockMemoryBank(PwmConfigurationMemoryBank, node);
        WriteMemoryBank(PwmConfigurationMemoryBank, OffsetCrc10To50Address, memoryMap, node);
        LockMemoryBank(PwmConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the 10 to 50 percent offset CRC from the specified node's Configuration Memory Bank.
    /// </summary>
    /// <param name="node">Node to read CRC from Configuration Memory Bank.</param>
    protected override void ReadBank24Block(NetworkNode node)
    {
        // The offset CRC copies kept in the configuration bank are 16-bit words, read as two
        // bytes.
        ReadMemoryBank(PwmConfigurationMemoryBank, OffsetCrc10To50Address, WordSize, AssembleCrc10To50Page, node);
    }

    /// <summary>
    /// Writes the 60 to 100 percent offset CRC into the specified node's Configuration Memory Bank and adds it to the configuration CRC data.
    /// </summary>
    /// <param name="data">Data to write into Configuration Memory Bank.</param>
    /// <param name="node">Node to write Configuration Memory Bank into.</param>
    protected override void HandleBank25Command(ushort data, NetworkNode node)
    {
        byte[] memoryMap = ConvertMemoryMap(data);

        // This word is added after the 10 to 50 word only when the handlers run in that order. The
        // configuration CRC depends on that sequence.
        _calculateConfigurationCrc.AddRange(memoryMap);
        UnlockMemoryBank(PwmConfigurationMemoryBank, node);
        WriteMemoryBank(PwmConfigurationMemoryBank, OffsetCrc60To100Address, memoryMap, node);
        LockMemoryBank(PwmConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the 60 to 100 percent offset CRC from the specified node's Configuration Memory Bank.
    /// </summary>
    /// <param name="node">Node to read CRC from Configuration Memory Bank.</param>
    protected override void ReadBank24Alternate(NetworkNode node)
    {
        ReadMemoryBank(PwmConfigurationMemoryBank, OffsetCrc60To100Address, WordSize, AssembleCrc60To100Page, node);
    }

    /// <summary>
    /// Reads the CRC from the specified node's Configuration Memory Bank.
    /// </summary>
    /// <param name="node">Node to read CRC from Configuration Memory Bank.</param>
    protected override void ReadBank24ConfigRecord(NetworkNode node)
    {
        // The configuration CRC is a single byte, so only one byte is read.
        ReadMemoryBank(PwmConfigurationMemoryBank, CrcAddress, 1, AssembleConfigCrcPage, node);
    }

    /// <summary>
    /// Helper function to initialize the configuration CRC data list.
    /// </summary>
    protected override void ResetConfigurationCrc()
    {
        // This must be called before a new write sequence. Otherwise bytes from the previous
        // sequence stay in the list and change the resulting CRC.
        _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// Calculates the configuration CRC and writes it into the node's Configuration Memory Bank.
    /// </summary>
    /// <param name="node">Node to write Configuration Memory Bank into.</param>
    protected override void FinalizeConfigurationCrc(NetworkNode node)
    {
        // The CRC covers only what was appended since the last reset. Running it with nothing
        // written gives the CRC of an empty array.
        byte calculatedCrc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());

        // Each write is enclosed in its own unlock and lock so that the bank is left locked after
        // every operation.
        UnlockMemoryBank(PwmConfigurationMemoryBank, node);
        WriteMemoryBank(PwmConfigurationMemoryBank, CrcAddress, new byte[] { calculatedCrc }, node);
        LockMemoryBank(PwmConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the CRC from the node's 10 to 50 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to read Offset Memory Bank from.</param>
    protected override void ReadBank25Header(NetworkNode node)
    {
        ReadMemoryBank(PwmOffsets10To50PercentMemoryBank, OffsetCrcAddress, 1, AssembleOffset10To50PageCrcPage, node);
    }

    /// <summary>
    /// Helper function to initialize the 10 to 50 percent offset CRC data list.
    /// </summary>
    protected override void ResetOffset10To50Crc()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Calculates the CRC and writes it into the specified node's 10 to 50 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to write into Offset Memory Bank.</param>
    protected override void FinalizeOffset10To50Crc(NetworkNode node)
    {
        // The CRC covers every offset row written to the lower bank since ResetOffset10To50Crc, in
        // the order they were written.
        byte calculatedCrc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());

        UnlockMemoryBank(PwmOffsets10To50PercentMemoryBank, node);
        WriteMemoryBank(PwmOffsets10To50PercentMemoryBank, OffsetCrcAddress, new byte[] { calculatedCrc }, node);
        LockMemoryBank(PwmOffsets10To50PercentMemoryBank, node);
    }

    /// <summary>
    /// Reads the CRC from the node's 60 to 100 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to read Offset Memory Bank from.</param>
    protected override void ReadBank26Header(NetworkNode node)
    {
        ReadMemoryBank(PwmOffsets60To100PercentMemoryBank, OffsetCrcAddress, 1, AssembleOffset60To100PageCrcPage, node);
    }

    /// <summary>
    /// Helper function to initialize the 60 to 100 percent offset CRC data list.
    /// </summary>
    protected override void ResetOffset60To100Crc()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Calculates the CRC and writes it into the specified node's 60 to 100 percent Offset Memory Bank.
    /// </summary>
    /// <param name="node">Node to write into Offset Memory Bank.</param>
    protected override void FinalizeOffset60To100Crc(NetworkNode node)
    {
        // The CRC covers every offset row written to the upper bank since ResetOffset60To100Crc,
        // in the order they were written.
        byte calculatedCrc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());

        UnlockMemoryBank(PwmOffsets60To100PercentMemoryBank, node);
        WriteMemoryBank(PwmOffsets60To100PercentMemoryBank, OffsetCrcAddress, new byte[] { calculatedCrc }, node);
        LockMemoryBank(PwmOffsets60To100PercentMemoryBank, node);
    }

    private static byte[] ConvertMemoryMap(ushort data)
    {
        byte[] memoryMap = new byte[WordSize];
        // The word is split high byte first: index 0 holds bits 8..15 and index 1 holds bits 0..7.
        memoryMap[0] = (byte)((data >> ByteShift) & ByteMask);
        memoryMap[1] = (byte)(data & ByteMask);
        return memoryMap;
    }

    private void ConvertMemoryMap(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // The range is checked before anything from this row reaches the CRC list or the bank. A
        // row that is out of range throws without being written.
        if (data.Any(value => value > PwmValueUpperLimit || value < PwmValueLowerLimit))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(data), nameof(PwmChannels)));
        }

        // The buffer holds five channels of two bytes each, which is one 10-byte row.
        byte[] memoryMap = new byte[PwmChannelsDataSize];

        for (int channel = 0; channel < PwmChannels; channel++)
        {
            // Each channel is stored high byte first. Negative shorts are split as their
            // two's-complement bits, and the cast to short on read restores the sign.
            memoryMap[channel * WordSize] = (byte)((data[channel] >> ByteShift) & ByteMask);
            memoryMap[(channel * WordSize) + 1] = (byte)(data[channel] & ByteMask);
        }

        // Only the two offset banks feed a CRC list. The bytes are still written for any other
        // bank, but no CRC list records them.
        if (memoryBank == PwmOffsets10To50PercentMemoryBank)
        {
            _calculateOffset10To50Crc.AddRange(memoryMap);
        }

        if (memoryBank == PwmOffsets60To100PercentMemoryBank)
        {
            _calculateOffset60To100Crc.AddRange(memoryMap);
        }

        WriteMemoryBank(memoryBank, address, memoryMap, node);
    }

    private void AssembleConfigPage(CommunicationMessage message)
    {
        int i = 0;
        List<DutyCycle> result = new List<DutyCycle>();

        for (int memoryMapDataSize = 0; memoryMapDataSize < PwmDutyCycleConfigurationSize; memoryMapDataSize++)
        {
            // The 10 words fill the 20 bytes read from address 4. Word index i is reported as duty
            // cycle i * 10 + 10, so index 0 is 10 percent and index 9 is 100 percent.
            ushort pwmAssignment = (ushort)((message.Data[i] << ByteShift) + message.Data[1 + i]);
            result.Add(new DutyCycle((byte)((memoryMapDataSize * DutyCycleStepSize) + DutyCycleStepSize)) { vi = pwmAssignment });
            i += WordSize;
        }

        en(result);
    }

    private void AssembleOffset10To50Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset10PercentId);

        en(CodedLightPwm.PwmOffsets10Percent, pwmOffset);
    }

    private void AssembleOffset20To50Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset20PercentId);

        en(CodedLightPwm.PwmOffsets20Percent, pwmOffset);
    }

    private void AssembleOffset30To50Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset30PercentId);

        en(CodedLightPwm.PwmOffsets30Percent, pwmOffset);
    }

    private void AssembleOffset40To50Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset40PercentId);

        en(CodedLightPwm.PwmOffsets40Percent, pwmOffset);
    }

    private void AssembleOffset50To50Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset50PercentId);

        en(CodedLightPwm.PwmOffsets50Percent, pwmOffset);
    }

    private void AssembleOffset60To100Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset60PercentId);

        en(CodedLightPwm.PwmOffsets60Percent, pwmOffset);
    }

    private void AssembleOffset70To100Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset70PercentId);

        en(CodedLightPwm.PwmOffsets70Percent, pwmOffset);
    }

    private void AssembleOffset80To100Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset80PercentId);

        en(CodedLightPwm.PwmOffsets80Percent, pwmOffset);
    }

    private void AssembleOffset90To100Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset90PercentId);

        en(CodedLightPwm.PwmOffsets90Percent, pwmOffset);
    }

    private void AssembleOffset100To100Page(CommunicationMessage message)
    {
        PwmOffsetEntry pwmOffset = AssemblePwmOffsetPage(message, PwmOffset100PercentId);

        en(CodedLightPwm.PwmOffsets100Percent, pwmOffset);
    }

    private PwmOffsetEntry AssemblePwmOffsetPage(CommunicationMessage message, int percent)
    {
        int nextWord = 0;

        short[] pwmAssignment0 = ConvertMemoryMap(message, nextWord);
        // The offsets 0, 10, 20, 30 and 40 mirror the row offsets used by WriteOffsetsToBanks. The
        // message is expected to hold the full 50-byte page.
        short[] pwmAssignment1 = ConvertMemoryMap(message, nextWord + PwmChannelsDataSize);
        short[] pwmAssignment2 = ConvertMemoryMap(message, nextWord + 2 * PwmChannelsDataSize);
        short[] pwmAssignment3 = ConvertMemoryMap(message, nextWord + 3 * PwmChannelsDataSize);
        short[] pwmAssignment4 = ConvertMemoryMap(message, nextWord + 4 * PwmChannelsDataSize);

        return new PwmOffsetEntry((byte)percent)
        {
            vk = pwmAssignment0,
            vl = pwmAssignment1,
            vm = pwmAssignment2,
            vn = pwmAssignment3,
            vo = pwmAssignment4
        };
    }

    private short[] ConvertMemoryMap(CommunicationMessage message, int index)
    {
        short[] result = new short[PwmChannels];
        int j = index;

        for (int memoryMapDataSize = 0; memoryMapDataSize < PwmChannels; memoryMapDataSize++)
        {
            // The value is assembled high byte first and cast to short so that stored negative
            // offsets read back as negative.
            result[memoryMapDataSize] = (short)((message.Data[j] << ByteShift) + message.Data[j + 1]);
            j += WordSize;
        }

        return result;
    }

    private void AssembleCrc60To100Page(CommunicationMessage message)
    {
        // The word is rebuilt high byte first, matching ConvertMemoryMap(ushort).
        ushort result = (ushort)((message.Data[0] << ByteShift) + message.Data[1]);

        en(result);
    }

    private void AssembleCrc10To50Page(CommunicationMessage message)
    {
        ushort result = (ushort)((message.Data[0] << ByteShift) + message.Data[1]);

        eo(result);
    }

    private void AssembleConfigCrcPage(CommunicationMessage message)
    {
        en(message.Data[0]);
    }

    private void AssembleOffset10To50PageCrcPage(CommunicationMessage message)
    {
        eo(message.Data[0]);
    }

    private void AssembleOffset60To100PageCrcPage(CommunicationMessage message)
    {
        ep(message.Data[0]);
    }
}
