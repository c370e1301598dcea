using System;
using System.Collections.Generic;

/// <summary>
/// Parses the first memory layout. The constructor and the overrides below supply the
/// layout-specific offsets and hooks that FrameParserBase calls.
/// </summary>
internal class MemoryBankParserV1 : FrameParserBase
{
    internal MemoryBankParserV1() : base()
    {
        MEMORYBANKID_OFFSET = OffsetTable.hf(28);
    }

    override protected void CreateDataRecord()
    {
        this.memoryBank = new MemoryBankV1Data();
    }

    override protected void ParseHeaderFields(byte[] receivedData)
    {
        this.memoryBank.firmwareRevisionMajor = receivedData[OffsetTable.hf(6)];
        this.memoryBank.diversifierByte2 = receivedData[OffsetTable.hf(7)];
        this.memoryBank.firmwareRevisionMinor = receivedData[OffsetTable.hf(9)];
    }

    override protected void processRawLifetimeMemory(byte[] receivedData)
    {
        ((MemoryBankV1Data)this.memoryBank).lifetimeCounterValue = (receivedData[OffsetTable.hf(1)] << OffsetTable.hf(2)) + receivedData[OffsetTable.hf(5)];
        this.memoryBank.numberOfWrittenRecords = receivedData[OffsetTable.hf(8)];
    }

    /// <summary>
    /// The first layout passes the version bytes and the sector data through unchanged.
    /// </summary>
    override protected Byte[] processRawPiccOrAppVersion(Byte[] receivedData)
    {
        return receivedData;
    }

    override protected Byte[] ApplySectorLimit(Byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        return receivedData;
    }

    override protected void ParseRecords(byte[] receivedData)
    {
        int i;
        byte valueLow;
        byte valueHigh;
        UInt16 addr;
        // The record count comes from the tag itself. A count at or below the start index adds no
        // entries, and a count beyond the received buffer throws IndexOutOfRangeException partway
        // through, after earlier entries were already added.
        for (i = OffsetTable.hf(6); i < this.memoryBank.numberOfWrittenRecords; i += OffsetTable.hf(7))
        {
            PageRecord data = new PageRecord();
            data.aclMask = (receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(2)] << OffsetTable.hf(2)) + receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(4)];
            valueHigh = receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1)];
            valueLow = receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(MEMORYBANKMINORVERSION_OFFSET_V1)];
            addr = (UInt16)((valueHigh << OffsetTable.hf(2)) + valueLow);
            data.aclStatus = receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(12)];
            data.aclKeyIndex = receivedData[i * OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V1) + OffsetTable.hf(16)];
            // The status and offset fields both hold the record's loop index.
            data.configurationManagementRecordStatus = i;
            data.configurationManagementRecordOffsetValue = i;
            this.memoryBank.AddAclEntry(addr, data);
        }
    }

    override protected FrameHandler CreateHandler(DeviceAdapter adapter)
    {
        return new MemoryBankV1Handler(adapter, (MemoryBankV1Data)this.memoryBank);
    }
}
/// <summary>
/// The second layout reuses the inherited ApplySectorLimit pass-through.
/// </summary>
internal class MemoryBankParserV2 : MemoryBankParserV1
{
    internal MemoryBankParserV2()
    {
        MEMORYBANKID_OFFSET = OffsetTable.hf(23);
    }

    override protected void CreateDataRecord()
    {
        this.memoryBank = new MemoryBankV2Data();
    }

    override protected void processRawLifetimeMemory(byte[] receivedData)
    {
        ((MemoryBankV1Data)this.memoryBank).lifetimeCounterValue = (receivedData[OffsetTable.hf(11)] << OffsetTable.hf(2)) + receivedData[OffsetTable.hf(2)];
        this.memoryBank.numberOfWrittenRecords = receivedData[OffsetTable.hf(1)];
    }

    override protected Byte[] processRawPiccOrAppVersion(Byte[] receivedData)
    {
        // The list copy leaves the caller's array untouched. RemoveRange throws if the buffer is
        // shorter than the range it cuts.
        List<byte> processedReceivedValue = new List<byte>(receivedData);
        processedReceivedValue.RemoveRange(OffsetTable.hf(5), OffsetTable.hf(5));
        return processedReceivedValue.ToArray();
    }

    override protected void ParseRecords(byte[] receivedData)
    {
        int i;
        UInt16 addr;
        MemoryBankV2Data memoryBankV2 = (MemoryBankV2Data)this.memoryBank;
        // The header is stored before any record is parsed.
        byte[] header = new byte[OffsetTable.hf(5)];
        header[OffsetTable.hf(6)] = receivedData[OffsetTable.hf(5)];
        header[OffsetTable.hf(7)] = receivedData[OffsetTable.hf(8)];
        header[OffsetTable.hf(9)] = receivedData[OffsetTable.hf(MEMORYBANKID_OFFSET_V2)];
        header[OffsetTable.hf(1)] = receivedData[OffsetTable.hf(11)];
        memoryBankV2.memoryBankHeader = header;
        for (i = OffsetTable.hf(6); i < this.memoryBank.numberOfWrittenRecords; i += OffsetTable.hf(7))
        {
            PageRecord data = new PageRecord();
            // Here the address comes from a single shifted byte, with no low byte added.
            addr = (UInt16)(receivedData[i * OffsetTable.hf(MEMORYBANKID_OFFSET_V2) + OffsetTable.hf(MEMORYBANKADDR_OFFSET_V2)] << OffsetTable.hf(2));
            data.aclMask = (receivedData[i * OffsetTable.hf(MEMORYBANKID_OFFSET_V2) + OffsetTable.hf(13)] << OffsetTable.hf(2)) + receivedData[i * OffsetTable.hf(MEMORYBANKID_OFFSET_V2) + OffsetTable.hf(MEMORYBANKMAJORVERSION_OFFSET_V2)];
            data.aclStatus = receivedData[i * OffsetTable.hf(MEMORYBANKID_OFFSET_V2) + OffsetTable.hf(MEMORYBANKMINORVERSION_OFFSET_V2)];
            data.aclKeyIndex = receivedData[i * OffsetTable.hf(MEMORYBANKID_OFFSET_V2) + OffsetTable.hf(3)];
            data.configurationManagementRecordStatus = i;
            data.configurationManagementRecordOffsetValue = i;
            this.memoryBank.AddAclEntry(addr, data);
        }
    }

    override protected FrameHandler CreateHandler(DeviceAdapter adapter)
    {
        return new MemoryBankV2Handler(adapter, (MemoryBankV2Data)this.memoryBank);
    }
}
