/// <summary>
/// Overrides BaseProtocol's command code, record and handler, so an ExtendedResponseHandler wraps
/// the ExtendedRegisters object that InterpretResult fills from received bytes.
/// </summary>
class ExtendedProtocol : BaseProtocol
{
    internal ExtendedProtocol() : base()
    {
        CommandCode = OffsetTable.GetOffset(0);
    }

    protected override void CreateDataRecord()
    {
        SelectedDevice = new ExtendedRegisters();
    }

    protected override void InterpretResult(byte[] receivedData)
    {
        SelectedDevice.DataStorageFormat = receivedData[OffsetTable.GetOffset(1)];

        // The as-cast gives null for any other record type, so then only the storage format is
        // set.
        ExtendedRegisters registers = SelectedDevice as ExtendedRegisters;
        if (registers != null)
        {
            // Both sector counts are masked with the same table value.
            registers.NumberOfSector1MB = receivedData[OffsetTable.GetOffset(2)] & OffsetTable.GetOffset(3);
            registers.NumberOfSectorOffset1MB = receivedData[OffsetTable.GetOffset(4)] & OffsetTable.GetOffset(3);
        }
    }

    protected override FrameHandler CreateHandler(DeviceAdapter adapter)
    {
        return new ExtendedResponseHandler(adapter, (ExtendedRegisters)SelectedDevice);
    }
}
