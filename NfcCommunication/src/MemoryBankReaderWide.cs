using ReaderB;

internal class MemoryBankReaderWide: MemoryBankReaderV2
{
    internal MemoryBankReaderWide(): base()
    {
        memoryBankToRead = (int)NFCMemoryBankId.EPC;
    }

    protected override void CreateState()
    {
        _modifyParameter = new SectorStateWide();
    }

    protected override SectorParser CreateParser(ReaderTransport adapter)
    {
        return new SectorParserWide(adapter, (SectorStateWide)_modifyParameter);
    }
}
