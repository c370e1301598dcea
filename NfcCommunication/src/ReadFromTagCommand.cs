using System.Collections.Generic;
using System.Linq;

class ReadBlockCommand : ProtocolCommand
{
    internal ReadBlockCommand()
    {
        expectedReturn = ConstantPool.Get(0);
        dataLength = ConstantPool.Get(8);
    }

    protected override void CreateContext()
    {
        parameter = new SectorBuffer();
    }

    protected override void ParseResponse(byte[] receivedData)
    {
        SectorBuffer parameters = (SectorBuffer)this.parameter;
        byte[] uid = new byte[ConstantPool.Get(2)];
        uid[ConstantPool.Get(3)] = receivedData[ConstantPool.Get(2)];
        uid[ConstantPool.Get(4)] = receivedData[ConstantPool.Get(5)];
        uid[ConstantPool.Get(6)] = receivedData[ConstantPool.Get(7)];
        uid[ConstantPool.Get(1)] = receivedData[ConstantPool.Get(8)];
        parameters.uid = uid;

        int tagId = ConstantPool.Get(3);
        for (int i = ConstantPool.Get(3); i < this.parameter.entryCount; i += ConstantPool.Get(4))
        {
            int offset = i * ConstantPool.Get(8);
            SectorEntry content = new SectorEntry() { index = i };

            ushort memoryBankAdd;
            byte highByte = receivedData[offset + ConstantPool.Get(9)];
            if (highByte < ConstantPool.Get(SUBMEMORYBANKID_OFFSET_V5) || highByte > ConstantPool.Get(17))
            {
                memoryBankAdd = (ushort)(highByte << ConstantPool.Get(10));
            }
            else
            {
                byte lowByte = receivedData[offset + ConstantPool.Get(18)];
                memoryBankAdd = (ushort)((highByte << ConstantPool.Get(10)) + lowByte);
            }

            content.securityState = receivedData[offset + ConstantPool.Get(15)];
            content.memoryBankAddr = (receivedData[offset + ConstantPool.Get(MEMORYBANK_PROPERTIES_OFFSET_V5)] << ConstantPool.Get(10)) + receivedData[offset + ConstantPool.Get(12)];
            content.memoryBankID = receivedData[offset + ConstantPool.Get(13)];
            content.antennaInd = receivedData[offset + ConstantPool.Get(14)];

            if ((content.securityState & ConstantPool.Get(4)) == ConstantPool.Get(4))
            {
                content.tagId = tagId;
                tagId += ConstantPool.Get(4);
            }

            if (memoryBankAdd != ConstantPool.Get(0))
            {
                this.parameter.AddReadWriteContent(memoryBankAdd, content);
            }
        }
    }

    protected override byte[] TrimResponse(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        return this.parameter.entryCount > maxNumberOfSector1Mbs ? receivedData.Take(ConstantPool.Get(19)).Concat(receivedData.Skip(ConstantPool.Get(20))).ToArray() : receivedData;
    }

    protected override DataReader CreateReader(DeviceAdapter adapter)
    {
        return new SectorDataReader(adapter, (SectorBuffer)this.parameter);
    }
}

class BlockInfoCommand : ExtendedCommand
{
    internal BlockInfoCommand()
    {
        expectedReturn = ConstantPool.Get(22);
    }

    protected override void CreateContext()
    {
        parameter = new MemoryBankBuffer();
    }

    protected override void ParametersFromData(byte[] receivedData)
    {
        ((MemoryBankBuffer)parameter).afChannel = (receivedData[ConstantPool.Get(8)] << ConstantPool.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[ConstantPool.Get(MEMORYBANKID_OFFSET_V2)];
        parameter.entryCount = receivedData[ConstantPool.Get(1)];
    }

    protected override byte[] TrimResponse(byte[] receivedData)
    {
        List<byte> buffer = new List<byte>(receivedData);
        buffer.RemoveRange(ConstantPool.Get(2), ConstantPool.Get(2));
        return buffer.ToArray();
    }

    protected override void ParseResponse(byte[] receivedData)
    {
        MemoryBankBuffer parameters = (MemoryBankBuffer)parameter;
        byte[] uid = new byte[ConstantPool.Get(2)];
        uid[ConstantPool.Get(3)] = receivedData[ConstantPool.Get(2)];
        uid[ConstantPool.Get(4)] = receivedData[ConstantPool.Get(5)];
        uid[ConstantPool.Get(6)] = receivedData[ConstantPool.Get(7)];
        uid[ConstantPool.Get(1)] = receivedData[ConstantPool.Get(8)];
        parameters.uid = uid;

        for (int i = ConstantPool.Get(3); i < parameter.entryCount; i += ConstantPool.Get(4))
        {
            int offset = i * ConstantPool.Get(7);
            SectorEntry content = new SectorEntry();
            ushort memoryBankAdd = (ushort)(receivedData[offset + ConstantPool.Get(9)] << ConstantPool.Get(MEMORYBANKID_OFFSET_V2));
            content.memoryBankAddr = (receivedData[offset + ConstantPool.Get(11)] << ConstantPool.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[offset + ConstantPool.Get(MEMORYBANKADDR_OFFSET_V2)];
            content.memoryBankID = receivedData[offset + ConstantPool.Get(13)];
            content.antennaInd = receivedData[offset + ConstantPool.Get(MEMORYBANKMAJORVERSION_OFFSET_V2)];
            content.index = i;
            content.tagId = i;
            parameter.AddReadWriteContent(memoryBankAdd, content);
        }
    }

    protected override DataReader CreateReader(DeviceAdapter adapter)
    {
        return new BankDataReader(adapter, (MemoryBankBuffer)this.parameter);
    }
}
