using System;
using System.Collections.Generic;
using System.Linq;

class BankDataParser : BankParser
{
    internal BankDataParser()
    {
        HEADER_LENGTH = ValueTable.Get(0);
        HEADER_OFFSET = ValueTable.Get(8);
    }
    protected override void CreateState()
    {
        Data = new ParserState();
    }
    protected override void ParseReceivedData(Byte[] receivedData)
    {
        int resourceIndex, i;
        var data = (ParserState)Data as ParserState;

        var uidArray = new Byte[ValueTable.Get(2)];
        uidArray[ValueTable.Get(3)] = receivedData[ValueTable.Get(2)];
        uidArray[ValueTable.Get(4)] = receivedData[ValueTable.Get(5)];
        uidArray[ValueTable.Get(6)] = receivedData[ValueTable.Get(7)];
        uidArray[ValueTable.Get(1)] = receivedData[ValueTable.Get(8)];

        data.Uid = uidArray;

        resourceIndex = ValueTable.Get(3);
        for (i = ValueTable.Get(3); i < Data.NumberOfTotalBlocks; i += ValueTable.Get(4))
        {
            int offset = i * ValueTable.Get(8);
            Byte addressHigh = receivedData[offset + ValueTable.Get(9)];
            UInt16 address;

            if (addressHigh < ValueTable.Get(SUBMEMORYBANKID_OFFSET_V5) || addressHigh > ValueTable.Get(17))
            {
                address = (UInt16)(addressHigh << ValueTable.Get(10));
            }
            else
            {
                address = (UInt16)((addressHigh << ValueTable.Get(10)) + receivedData[offset + ValueTable.Get(18)]);
            }

            SectorRecord memoryBank = new SectorRecord
            {
                Index = i,
                BlockId = receivedData[offset + ValueTable.Get(15)],
                Address = (receivedData[offset + ValueTable.Get(MEMORYBANK_PROPERTIES_OFFSET_V5)] << ValueTable.Get(10)) + receivedData[offset + ValueTable.Get(12)],
                MinorVer = receivedData[offset + ValueTable.Get(13)],
                MajorVer = receivedData[offset + ValueTable.Get(14)]
            };

            if ((memoryBank.BlockId & ValueTable.Get(4)) == ValueTable.Get(4))
            {
                memoryBank.Ressource = resourceIndex;
                resourceIndex += ValueTable.Get(4);
            }

            if (address != ValueTable.Get(0))
            {
                Data.AddNewMemoryBank(address, memoryBank);
            }
        }
    }

    protected override Byte[] TrimToSectorLimit(Byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        if (Data.NumberOfTotalBlocks > maxNumberOfSector1Mbs)
        {
            return receivedData.Take(ValueTable.Get(19)).Concat(receivedData.Skip(ValueTable.Get(20))).ToArray();
        }
        return receivedData;
    }

    protected override SectorProcessor CreateProcessor(ReceiveAdapter adapter)
    {
        return new StateProcessor(adapter, (ParserState)Data);
    }
}

class AlternateBankParser : ExtendedBankParser
{
    internal AlternateBankParser()
    {
        HEADER_LENGTH = ValueTable.Get(22);
    }
    protected override void CreateState()
    {
        Data = new AlternateState();
    }
    protected override SectorProcessor CreateProcessor(ReceiveAdapter adapter)
    {
        return new AlternateProcessor(adapter, (AlternateState)Data);
    }
}

class ExtendedBankParser : BaseParser
{
    internal ExtendedBankParser()
    {
        this.HEADER_LENGTH = ValueTable.Get(22);
    }
    protected override void CreateState()
    {
        Data = new ExtendedState();
    }
    protected override void ExtractHeaderDataFromReceivedData(Byte[] receivedData)
    {
        ((ExtendedState)Data).BlockSize = (receivedData[ValueTable.Get(8)] << ValueTable.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[ValueTable.Get(MEMORYBANKID_OFFSET_V2)];
        Data.NumberOfTotalBlocks = receivedData[ValueTable.Get(1)];
    }

    protected override Byte[] SubstractHeader(Byte[] receivedData)
    {
        List<Byte> webServiceData = new List<Byte>(receivedData);
        webServiceData.RemoveRange(ValueTable.Get(2), ValueTable.Get(2));
        return webServiceData.ToArray();
    }

    protected override void ParseReceivedData(Byte[] receivedData)
    {
        var extendedState = (ExtendedState)Data;
        var uidArray = new Byte[ValueTable.Get(2)];
        uidArray[ValueTable.Get(3)] = receivedData[ValueTable.Get(2)];
        uidArray[ValueTable.Get(4)] = receivedData[ValueTable.Get(5)];
        uidArray[ValueTable.Get(6)] = receivedData[ValueTable.Get(7)];
        uidArray[ValueTable.Get(1)] = receivedData[ValueTable.Get(8)];

        extendedState.Uid = uidArray;

        SectorRecord memoryBank;
        UInt16 address;
        int i;
        for (i = ValueTable.Get(3); i < Data.NumberOfTotalBlocks; i += ValueTable.Get(4))
        {
            int offset = i * ValueTable.Get(7);

            memoryBank = new SectorRecord();
            address = (UInt16)(receivedData[offset + ValueTable.Get(9)] << ValueTable.Get(MEMORYBANKID_OFFSET_V2));
            memoryBank.Address = (receivedData[offset + ValueTable.Get(11)] << ValueTable.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[offset + ValueTable.Get(MEMORYBANKADDR_OFFSET_V2)];
            memoryBank.MinorVer = receivedData[offset + ValueTable.Get(13)];
            memoryBank.MajorVer = receivedData[offset + ValueTable.Get(MEMORYBANKMAJORVERSION_OFFSET_V2)];
            memoryBank.Index = i;
            memoryBank.Ressource = i;

            Data.AddNewMemoryBank(address, memoryBank);
        }
    }

    protected override SectorProcessor CreateProcessor(ReceiveAdapter adapter)
    {
        return new ExtendedProcessor(adapter, (ExtendedState)Data);
    }
}
