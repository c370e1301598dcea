using System.Collections.Generic;
using System.Linq;
using ReaderB;

internal class MemoryBankReader : ModifyParameters
{
    internal MemoryBankReader()
    {
        memoryBankToRead = (int)MemoryBank.UserMemory;
        parameterFieldLength = UHF_MEMORYBANK_LENGTH;
    }

    protected override void CreateState()
    {
        _modifyParameter = new SectorState();            
    }
    protected override void ReadSectors(byte[] receivedData)
    {
        int windex = 0, dataIndex = 0;
        byte classifier = 0;
        ushort writeAddress = 0; 
        byte addressLow = 0;
        byte? bitOption = null;
        SectorState parameter = (SectorState)_modifyParameter;
        byte[] memData = new byte[4];
        SectorInfo writeParam;

        memData[0] = receivedData[MODIFY_OFFSET + 1];
        memData[1] = receivedData[MODIFY_OFFSET + 4];
        memData[2] = receivedData[MODIFY_OFFSET + 6];
        memData[3] = receivedData[NU1AND4_OFFSET];

        parameter.data = memData;

        while (windex < _modifyParameter.keywordLength)
        {
            writeParam = new SectorInfo() {keywordIndex = windex};
            classifier = receivedData[(windex * uhfFieldLength) + CLASSIFIER_OFFSET];
            if (classifier < CLASSIFIER_MIN || classifier > CLASSIFIER_MAX)
                writeAddress = (ushort)(classifier << 8);
            else
            {
                addressLow = receivedData[(windex * uhfFieldLength) + ADDRESS_OFFSET];
                writeAddress = (ushort)((classifier << 8) + addressLow);
            }
            
            writeParam.filterParam = receivedData[(windex * uhfFieldLength) + 15];
            writeParam.dataAddress = (receivedData[(windex * uhfFieldLength) + DATA_ADDRESS_HIGH_OFFSET] << 8) + receivedData[(windex * uhfFieldLength) + DATA_ADDRESS_LOW_OFFSET];
            writeParam.optionParam = receivedData[(windex * uhfFieldLength) + PARAM_OFFSET];
            writeParam.bitLength = receivedData[(windex * uhfFieldLength) + PROPERTIES_OFFSET];
            
            bitOption = writeParam.filterParam;
            if ((bitOption.GetValueOrDefault() & MEM_FLAG_PARAM) == MEM_FLAG_PARAM && bitOption.HasValue)
            {
                writeParam.accessParam = dataIndex;
                dataIndex++;
            }
            if (writeAddress != (int)MemoryBank.UserMemory)
                _modifyParameter.AssignTo(writeAddress, writeParam);
            windex++;
        }
    }

    protected override byte[] RemoveTrailingBytes(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        if (_modifyParameter.keywordLength > maxNumberOfSector1Mbs)
        {
            return receivedData.Take(MODIFY_OFFSET).Concat(receivedData.Skip(MODIFY_OFFSET + UHF_SHIFT)).ToArray();
        }
        else
            return receivedData;
    }
    protected override SectorParser CreateParser(ReaderTransport adapter)
    {
        return new SectorParserV5(adapter, (SectorState)_modifyParameter);
    }
}
