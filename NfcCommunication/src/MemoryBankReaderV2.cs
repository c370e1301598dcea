using System.Collections.Generic;
using System.Linq;
using ReaderB;

internal class MemoryBankReaderV2 : MemoryBankReaderBase
{
    internal MemoryBankReaderV2()
    {
        memoryBankToRead = (int)NFCMemoryBankId.EPC;
    }
    protected override void CreateState()
    {
        _modifyParameter = new SectorStateV2();
    }

    protected override void ReadHeader(byte[] receivedData)
    {
        ((SectorStateV2)_modifyParameter).memoryLength = (receivedData[NU1AND4_OFFSET] << 8) + receivedData[8];
        _modifyParameter.keywordLength = receivedData[3];
    }

    protected override byte[] RemoveHeaderBytes(byte[] receivedData)
    {
        List<byte> mergedData = new List<byte>(receivedData);
        mergedData.RemoveRange(4, 4);
        return mergedData.ToArray();
    }

    protected override void ReadSectors(byte[] receivedData)
    {
        int windex = 0;
        ushort writeAddress;
        SectorInfo writeParam;

        ((SectorStateV2)_modifyParameter).uid =
                new byte[] { receivedData[MODIFY_OFFSET+1], receivedData[MODIFY_OFFSET+4], receivedData[MODIFY_OFFSET+6], receivedData[NU1AND4_OFFSET] };

        while (windex < _modifyParameter.keywordLength)
        {
            writeParam = new SectorInfo();

            writeAddress = (ushort)(receivedData[(windex * nuLength) + CLASSIFIER_OFFSET] << 8);
            writeParam.dataAddress = (receivedData[(windex * nuLength) + DATA_ADDRESS_HIGH_OFFSET] << 8) + receivedData[(windex * nuLength) + DATA_ADDRESS_LOW_OFFSET];
            writeParam.optionParam = receivedData[(windex * nuLength) + PARAM_OFFSET];
            writeParam.bitLength = receivedData[(windex * nuLength) + PROPERTIES_OFFSET];
            writeParam.keywordIndex = windex;
            writeParam.accessParam = windex;

            _modifyParameter.AssignTo(writeAddress, writeParam);
            windex++;
        }
    }
    protected override SectorParser CreateParser(ReaderTransport adapter)
    {
        return new SectorParserV2(adapter, (SectorStateV2)_modifyParameter);
    }
}
