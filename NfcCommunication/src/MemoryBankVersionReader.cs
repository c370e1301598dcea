using System.Collections.Generic;

internal class MemoryBankVersionReader : ReaderBase
{
    internal MemoryBankVersionReader()
    {
        this.HeaderLength = ProtocolConstants.Value(22);
    }

    protected override void CreateStorage()
    {
        this.Storage = new ChrBankedMapper();
    }

    protected override void ParseHeader(byte[] receivedData)
    {
        ((ChrBankedMapper)this.Storage).Counter = (receivedData[ProtocolConstants.Value(8)] << ProtocolConstants.Value(MEMORYBANKID_OFFSET_V2))
                                                  + receivedData[ProtocolConstants.Value(MEMORYBANKID_OFFSET_V2)];
        this.Storage.Flag3 = receivedData[ProtocolConstants.Value(1)];
    }

    protected override byte[] TransformReceivedData(byte[] receivedData)
    {
        List<byte> rdata = new List<byte>(receivedData);

        rdata.RemoveRange(ProtocolConstants.Value(2), ProtocolConstants.Value(2));

        return rdata.ToArray();
    }

    protected override void ParseMemoryBankVersions(byte[] receivedData)
    {
        ChrBankedMapper mapper = (ChrBankedMapper)this.Storage;

        byte[] chipInfo = new byte[ProtocolConstants.Value(2)];
        chipInfo[ProtocolConstants.Value(3)] = receivedData[ProtocolConstants.Value(2)];
        chipInfo[ProtocolConstants.Value(4)] = receivedData[ProtocolConstants.Value(5)];
        chipInfo[ProtocolConstants.Value(6)] = receivedData[ProtocolConstants.Value(7)];
        chipInfo[ProtocolConstants.Value(1)] = receivedData[ProtocolConstants.Value(8)];
        mapper.Payload = chipInfo;

        for (int index = ProtocolConstants.Value(3); index < this.Storage.Flag3; index += ProtocolConstants.Value(4))
        {
            int entryOffset = index * ProtocolConstants.Value(7);
            MemoryBank entry = new MemoryBank();

            ushort mbId = (ushort)(receivedData[entryOffset + ProtocolConstants.Value(9)] << ProtocolConstants.Value(MEMORYBANKID_OFFSET_V2));

            entry.Address = (receivedData[entryOffset + ProtocolConstants.Value(11)] << ProtocolConstants.Value(MEMORYBANKID_OFFSET_V2))
                            + receivedData[entryOffset + ProtocolConstants.Value(MEMORYBANKADDR_OFFSET_V2)];
            entry.Mode = receivedData[entryOffset + ProtocolConstants.Value(13)];
            entry.Flags = receivedData[entryOffset + ProtocolConstants.Value(MEMORYBANKMAJORVERSION_OFFSET_V2)];
            entry.Size = index;
            entry.Group = index;

            this.Storage.AddBank(mbId, entry);
        }
    }

    protected override CommandHandler CreateCommandHandler(CommAdapter adapter)
    {
        return new DirtyByteWriterV2(adapter, (ChrBankedMapper)this.Storage);
    }
}
