using System.Linq;

internal class MemoryBankLayoutReader : MemoryBankReaderBase
{
    internal MemoryBankLayoutReader()
    {
        this.HeaderLength = ProtocolConstants.Value(0);
        this.EntryLength = ProtocolConstants.Value(8);
    }

    protected override void CreateStorage()
    {
        this.Storage = new BasicRamMapper();
    }

    protected override void ParseMemoryBankVersions(byte[] receivedData)
    {
        BasicRamMapper mapper = (BasicRamMapper)this.Storage;

        byte[] chipInfo = new byte[ProtocolConstants.Value(2)];
        chipInfo[ProtocolConstants.Value(3)] = receivedData[ProtocolConstants.Value(2)];
        chipInfo[ProtocolConstants.Value(4)] = receivedData[ProtocolConstants.Value(5)];
        chipInfo[ProtocolConstants.Value(6)] = receivedData[ProtocolConstants.Value(7)];
        chipInfo[ProtocolConstants.Value(1)] = receivedData[ProtocolConstants.Value(8)];
        mapper.RamData = chipInfo;

        int group = ProtocolConstants.Value(3);

        for (int index = ProtocolConstants.Value(3); index < this.Storage.Flag3; index += ProtocolConstants.Value(4))
        {
            int entryOffset = index * ProtocolConstants.Value(8);
            MemoryBank entry = new MemoryBank { Size = index };

            byte idHigh = receivedData[entryOffset + ProtocolConstants.Value(9)];
            ushort mbId;
            if (idHigh < ProtocolConstants.Value(SUBMEMORYBANKID_OFFSET_V5) || idHigh > ProtocolConstants.Value(17))
            {
                mbId = (ushort)(idHigh << ProtocolConstants.Value(10));
            }
            else
            {
                byte idLow = receivedData[entryOffset + ProtocolConstants.Value(18)];
                mbId = (ushort)((idHigh << ProtocolConstants.Value(10)) + idLow);
            }

            entry.Tag = receivedData[entryOffset + ProtocolConstants.Value(15)];
            entry.Address = (receivedData[entryOffset + ProtocolConstants.Value(MEMORYBANK_PROPERTIES_OFFSET_V5)] << ProtocolConstants.Value(10))
                            + receivedData[entryOffset + ProtocolConstants.Value(12)];
            entry.Mode = receivedData[entryOffset + ProtocolConstants.Value(13)];
            entry.Flags = receivedData[entryOffset + ProtocolConstants.Value(14)];

            if ((entry.Tag & ProtocolConstants.Value(4)) == ProtocolConstants.Value(4))
            {
                entry.Group = group;
                group += ProtocolConstants.Value(4);
            }

            if (mbId != ProtocolConstants.Value(0))
            {
                this.Storage.AddBank(mbId, entry);
            }
        }
    }

    protected override byte[] TrimResponseToSectorLimit(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        if (this.Storage.Flag3 > maxNumberOfSector1Mbs)
        {
            return receivedData.Take(ProtocolConstants.Value(19))
                               .Concat(receivedData.Skip(ProtocolConstants.Value(20)))
                               .ToArray();
        }

        return receivedData;
    }

    protected override CommandHandler CreateCommandHandler(CommAdapter adapter)
    {
        return new DirtyByteWriterV5(adapter, (BasicRamMapper)this.Storage);
    }
}
