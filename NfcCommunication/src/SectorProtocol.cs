/*
 * Specializes ExtendedProtocol with an ExtendedRegistersV2 record, an ExtendedResponseHandlerV2
 * and its own memory-bank properties offset, and trims received frames.
 */
using System.Linq;

class SectorProtocol : ExtendedProtocol
{
    internal SectorProtocol() : base()
    {
        CommandCode = OffsetTable.GetOffset(0);
        MemoryBankPropertiesOffset = OffsetTable.GetOffset(MEMORYBANK_PROPERTIES_OFFSET_V5);
    }

    protected override void CreateDataRecord()
    {
        SelectedDevice = new ExtendedRegistersV2();
    }

    protected override byte[] TruncateReceivedData(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        // A frame is trimmed only when the record's DataStorageFormat exceeds
        // maxNumberOfSector1Mbs.
        if(SelectedDevice.DataStorageFormat > maxNumberOfSector1Mbs)
        {
            // The bytes between the two table offsets are dropped, and the parts before and after
            // are joined into a new array; Take and Skip yield fewer bytes instead of throwing on
            // short input.
            return receivedData.Take(OffsetTable.GetOffset(20)).Concat(receivedData.Skip(OffsetTable.GetOffset(21))).ToArray();
        }
        else
        {
            return receivedData;
        }
    }

    protected override FrameHandler CreateHandler(DeviceAdapter adapter)
    {
        return new ExtendedResponseHandlerV2(adapter, (ExtendedRegistersV2)SelectedDevice);
    }
}
