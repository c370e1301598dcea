/// <summary>
/// Subclasses MemoryBankParserV2, taking its command code from OffsetTable entry 23 and pairing an
/// ExtendedRegistersV3 record with a ResponseHandlerV3 built over that record; MapStatusCode
/// translates five raw status values.
/// </summary>
class BaseProtocol : MemoryBankParserV2
{
    internal BaseProtocol() : base()
    {
        CommandCode = OffsetTable.GetOffset(23);
    }

    protected override void CreateDataRecord()
    {
        SelectedDevice = new ExtendedRegistersV3();
    }

    protected override FrameHandler CreateHandler(DeviceAdapter adapter)
    {
        return new ResponseHandlerV3(adapter, (ExtendedRegistersV3)SelectedDevice);
    }

    /// <summary>
    /// Only 80, 81, 82, 86 and 93 are mapped; for example 81 yields -28, while 0 yields -1.
    /// </summary>
    internal static int MapStatusCode(int value)
    {
        switch (value)
        {
            case 80:
                return 25;
            case 81:
                return -28;
            case 82:
                return -2;
            case 86:
                return 22;
            case 93:
                return -31;
            default:
                return -1;
        }
    }
}
