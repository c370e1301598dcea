using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads a version 4 tag header: the version 1 header with the driver's dirty bytes in bytes 4 to
/// 7 and the ODM id in byte 8, then the bank entries from byte 10. The dirty bytes are left out of
/// the checksum. Only banks whose properties have bit 0 set get a dirty bit, numbered in entry
/// order.
/// </summary>
internal class MemoryBankReaderBase : ReaderBase
{
    private const int HEADER_LENGTH_V4 = 10;
    private const int DIRTY_BYTES_LOC = 4;
    private const int DIRTY_BYTES_LENGTH = 4;
    private const byte DIRTY_BIT_PROPERTY = 0x01;

    internal MemoryBankReaderBase()
    {
        HeaderLength = HEADER_LENGTH_V4;
    }

    protected override void CreateStorage()
    {
        Storage = new RamMapper();
    }

    protected override byte[] TransformReceivedData(byte[] receivedData)
    {
        List<byte> data = new List<byte>(receivedData);

        data.RemoveRange(DIRTY_BYTES_LOC, DIRTY_BYTES_LENGTH);

        return data.ToArray();
    }

    protected override void ParseMemoryBankVersions(byte[] receivedData)
    {
        ((RamMapper)Storage).RamData = receivedData.Skip(DIRTY_BYTES_LOC).Take(DIRTY_BYTES_LENGTH).ToArray();

        int group = 0;

        for (int index = 0; index < Storage.Flag3; index++)
        {
            MemoryBank entry = ParseEntry(receivedData, index, out ushort mbId);

            if ((entry.Tag & DIRTY_BIT_PROPERTY) == DIRTY_BIT_PROPERTY)
            {
                entry.Group = group++;
            }

            Storage.AddBank(mbId, entry);
        }
    }

    protected override CommandHandler CreateCommandHandler(CommAdapter adapter)
    {
        return new DirtyByteWriterV4(adapter, (RamMapper)Storage);
    }
}
