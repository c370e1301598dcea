using System;
using NfcCommunication;

/// <summary>
/// Reads a version 1 tag header (sector 1 of the tag) and is the base of the readers of the later
/// header versions. Byte 0 holds the checksum, byte 1 the header version, byte 2 the tag type and
/// byte 3 the number of memory banks; the bank entries follow the header, EntryLength bytes each:
/// bank id, properties, address (high, low byte), length and version.
/// </summary>
internal class ReaderBase : SessionBase
{
    /// <summary>
    /// Offsets of the fields within one header entry, as the version 2 and version 5 readers name
    /// them.
    /// </summary>
    protected const int MEMORYBANKID_OFFSET_V2 = 0;
    protected const int MEMORYBANKADDR_OFFSET_V2 = 2;
    protected const int MEMORYBANKMAJORVERSION_OFFSET_V2 = 5;
    protected const int SUBMEMORYBANKID_OFFSET_V5 = 1;
    protected const int MEMORYBANK_PROPERTIES_OFFSET_V5 = 2;

    private const int NUMBER_OF_MEMORYBANKS_LOC = 3;
    private const int HEADER_LENGTH_V1 = 6;
    private const int ENTRY_PROPERTIES_OFFSET = 1;
    private const int ENTRY_ADDRESS_OFFSET = 2;
    private const int ENTRY_LENGTH_OFFSET = 4;
    private const int ENTRY_VERSION_OFFSET = 5;

    internal ReaderBase()
    {
        HeaderLength = HEADER_LENGTH_V1;
        EntryLength = BYTES_PER_MEMORYBANK;
    }

    /// <summary>
    /// Gets or sets the number of header bytes before the first bank entry.
    /// </summary>
    protected int HeaderLength { get; set; }

    /// <summary>
    /// Gets or sets the number of bytes of one bank entry.
    /// </summary>
    protected int EntryLength { get; set; }

    /// <summary>
    /// Gets or sets the mapper the banks of the tag are read into.
    /// </summary>
    protected MemoryMapper Storage { get; set; }

    protected override void ResetState()
    {
        CreateStorage();
        HeaderInfo = Storage;
    }

    protected override void ValidateHeader(byte[] receivedData)
    {
        Storage.Flag0 = receivedData[CRC_START_LOC];
        Storage.Flag1 = receivedData[HEADER_START_LOC];
        Storage.Flag2 = receivedData[TAGTYPE_START_LOC];
        ParseHeader(receivedData);
    }

    /// <summary>
    /// The data must hold the header and one entry for every bank the header counts.
    /// </summary>
    protected override void CheckValidNumberOfMemorybanks(byte[] receivedData)
    {
        if (HeaderLength + Storage.Flag3 * EntryLength > receivedData.Length)
        {
            throw new ArgumentException(Strings.LocalizedString04);
        }
    }

    protected override byte[] GetDataBytes(byte[] receivedData)
    {
        return TransformReceivedData(receivedData);
    }

    protected override void CommitPayload(byte[] receivedData)
    {
        ParseMemoryBankVersions(receivedData);
    }

    protected override byte[] ConvertSector1Data(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        return TrimResponseToSectorLimit(receivedData, maxNumberOfSector1Mbs);
    }

    protected override CommandHandler CreateResult(CommAdapter adapter)
    {
        return CreateCommandHandler(adapter);
    }

    protected virtual void CreateStorage()
    {
        Storage = new BankedMapper();
    }

    protected virtual void ParseHeader(byte[] receivedData)
    {
        Storage.Flag3 = receivedData[NUMBER_OF_MEMORYBANKS_LOC];
    }

    /// <summary>
    /// Gives the bytes the checksum covers from byte 1 on; version 1 headers pass unchanged.
    /// </summary>
    protected virtual byte[] TransformReceivedData(byte[] receivedData)
    {
        return receivedData;
    }

    protected virtual byte[] TrimResponseToSectorLimit(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        return receivedData;
    }

    /// <summary>
    /// Every bank of a version 1 header has its own dirty bit, at the bank's entry index.
    /// </summary>
    protected virtual void ParseMemoryBankVersions(byte[] receivedData)
    {
        for (int index = 0; index < Storage.Flag3; index++)
        {
            MemoryBank entry = ParseEntry(receivedData, index, out ushort mbId);
            entry.Group = index;
            Storage.AddBank(mbId, entry);
        }
    }

    protected virtual CommandHandler CreateCommandHandler(CommAdapter adapter)
    {
        return new MemoryBankReaderV1(adapter, (BankedMapper)Storage);
    }

    /// <summary>
    /// Reads the entry at <paramref name="index"/>: its bank id (the entry's id byte is the high
    /// byte), and the bank with its address, length (Mode), version (Flags), properties (Tag) and
    /// entry index (Size).
    /// </summary>
    protected MemoryBank ParseEntry(byte[] receivedData, int index, out ushort mbId)
    {
        int entryOffset = HeaderLength + index * EntryLength;

        mbId = (ushort)(receivedData[entryOffset] << 8);

        return new MemoryBank
        {
            Size = index,
            Tag = receivedData[entryOffset + ENTRY_PROPERTIES_OFFSET],
            Address = (receivedData[entryOffset + ENTRY_ADDRESS_OFFSET] << 8) + receivedData[entryOffset + ENTRY_ADDRESS_OFFSET + 1],
            Mode = receivedData[entryOffset + ENTRY_LENGTH_OFFSET],
            Flags = receivedData[entryOffset + ENTRY_VERSION_OFFSET]
        };
    }
}
