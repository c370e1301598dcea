/*
 * Finds and reads traceability records in one memory bank of a network node. SearchRecords
 * compares each record's three-byte timestamp against an expected value, one byte per read,
 * walking the records forward or backward. ReadRecord fetches one record's programmer id,
 * interface id, user id and version. Reads go through the base class's queues, and each reply
 * callback updates the shared _currentRecord and _currentAddress before queueing the next read.
 * Since both flows set _currentRecord, a record read during a search would shift the search.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeaturesHandler.Scripts;
using FeaturesHandler.Scripts.Traceability;
using NetworkLayout;
using Utility.Retry;

internal class TraceabilityFeature2 : TraceabilityFeatureBase
{
    private const ushort ZENTEVIK_TRACEABILITY_MB = 0x6433;
    private const int MAX_RETRY = 5;
    private const string FEATURE_NAME_RECORD_INDEX = "TraceabilityRecordIndex";
    private const string FEATURE_NAME_RECORD_DATA = "TraceabilityRecordData";

    public delegate void MessageHandler(CommunicationMessage message);

    public delegate void ReadMemoryBankHandler(ushort memoryBank, byte address, byte numberOfBytes, Action<CommunicationMessage> function, NetworkNode node);

    /// <summary>
    /// Byte layout of one record from its start: programmer id (1 byte), interface id (1), user id
    /// (5), version (2) and timestamp (3). Each Offset is the length of the field before it and
    /// serves as the byte count for that field's read. For start 0x00 the fields begin at 0x00,
    /// 0x01, 0x02, 0x07 and 0x09.
    /// </summary>
    private class RecordAddress
    {
        private readonly byte _programmerIdAddress;

        public RecordAddress(byte programmerIdAddress)
        {
            _programmerIdAddress = programmerIdAddress;
        }

        public byte ProgrammerIdAddress => _programmerIdAddress;
        public byte InterfaceIdOffset => 0x01;
        public byte InterfaceIdAddress => (byte)(ProgrammerIdAddress + InterfaceIdOffset);
        public byte UserIdOffset => 0x01;
        public byte UserIdAddress => (byte)(InterfaceIdAddress + UserIdOffset);
        public byte ProgrammerVersionOffset => 0x05;
        public byte ProgrammerVersionAddress => (byte)(UserIdAddress + ProgrammerVersionOffset);
        public byte UpdateOffset => 0x02;
        public byte ReadBaseAddress => (byte)(ProgrammerVersionAddress + UpdateOffset);
        public byte AddressSpan => 0x03;
    }

    private FeaturesHandler.Scripts.Traceability.TraceabilityRecordData _recordDataReadBuffer;

    /// <summary>
    /// The list position is the record index, so index 1 starts at 0x5C and index 2 at 0x2A; a
    /// reversed search begins at index 2.
    /// </summary>
    private readonly List<RecordAddress> _recordAddresses = new List<RecordAddress>()
    {
        new RecordAddress(0x00),
        new RecordAddress(0x5C),
        new RecordAddress(0x2A)
    };

    private NetworkNode _node;

    /// <summary>
    /// Expected timestamp bytes, most significant first, in the order the bytes are read upward
    /// from ReadBaseAddress.
    /// </summary>
    private List<byte> _expectedTimeStamp;

    private int _currentRecord;
    private byte _currentAddress;
    private bool _reversedSearch;

    /// <summary>
    /// Set to the record index once all three bytes match, or to null when no record is left to
    /// check.
    /// </summary>
    private int? _determinedRecordIndex;

    internal TraceabilityFeature2(ICommunicationManager commManager) : base(commManager)
    {

    }

    internal override int? DeterminedRecordIndex => _determinedRecordIndex;

    internal override TraceabilityRecordData RecordData => _recordDataReadBuffer;

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {ZENTEVIK_TRACEABILITY_MB};
    }

    internal override void SearchRecords(int timeStamp, bool reversedSearch, NetworkNode node)
    {
        _reversedSearch = reversedSearch;

        _node = node;

        // The upper bound 262144 is 0x40000, so any accepted value fits in the 24 bits that
        // SplitTimeStamp keeps.
        if(timeStamp < 0 || timeStamp > 262144)
            throw new ArgumentException(string.Format(Strings.DefaultText, nameof(timeStamp), nameof(timeStamp)), nameof(timeStamp));

        byte timeStampByte2Lsb, timeStampByte1, timeStampByte0Msb;

        RecordCodec.SplitTimeStamp(timeStamp, out timeStampByte2Lsb, out timeStampByte1, out timeStampByte0Msb);

        _expectedTimeStamp = new List<byte>() { timeStampByte0Msb, timeStampByte1, timeStampByte2Lsb };

        InitiateRecord();

        _currentAddress = 0;

        // Only the first read is queued here; every later read is queued from
        // CheckRecordTimestampMessage.
        QueueAction(CheckRecordTimeStamp, FEATURE_NAME_RECORD_INDEX, readWriteStatus: ReadWriteStatus.Read, node: node);
    }

    /// <summary>
    /// Reads the current timestamp for the current Record.
    /// </summary>
    private void CheckRecordTimeStamp()
    {
        // Reads one byte; for record index 1 and byte 2 that is 0x5C + 9 + 2 = 0x67.
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, (byte)(_recordAddresses[_currentRecord].ReadBaseAddress + _currentAddress), 1, CheckRecordTimestampMessage, _node);
    }

    internal override void ReadRecord(int recordIndex, NetworkNode node)
    {
        var programmerIdMessage = $"({_recordAddresses.Count} - 1]";
        // Valid indices run from 0 to the record count minus one.
        if(recordIndex < 0 || recordIndex > _recordAddresses.Count - 1)
            throw new ArgumentException(string.Format(Strings.DefaultText, nameof(recordIndex), programmerIdMessage), nameof(recordIndex));

        // A new buffer for each read; its fields fill in as replies arrive in
        // ReadRecordDataMessage.
        _recordDataReadBuffer = new TraceabilityRecordData();

        QueueAction(() => ReadRecordData(recordIndex, node), FEATURE_NAME_RECORD_DATA, readWriteStatus: ReadWriteStatus.Read, node: node);
    }

    private void ReadRecordData(int recordIndex, NetworkNode node)
    {
        var record = _recordAddresses[recordIndex];

        // The replies are matched against the current record, so it becomes the one being read.
        _currentRecord = recordIndex;

        // Four reads of 1, 1, 5 and 2 bytes fetch the fields that come before the timestamp.
        var retry = new RetryHandler(MAX_RETRY);

        retry.Add(new ReadMemoryBankHandler(this.ReadMemoryBank), ZENTEVIK_TRACEABILITY_MB, record.ProgrammerIdAddress, record.InterfaceIdOffset, new Action<CommunicationMessage>(ReadRecordDataMessage), node);

        retry.Add(new ReadMemoryBankHandler(this.ReadMemoryBank), ZENTEVIK_TRACEABILITY_MB, record.InterfaceIdAddress, record.UserIdOffset, new Action<CommunicationMessage>(ReadRecordDataMessage), node);

        retry.Add(new ReadMemoryBankHandler(this.ReadMemoryBank), ZENTEVIK_TRACEABILITY_MB, record.UserIdAddress, record.ProgrammerVersionOffset, new Action<CommunicationMessage>(ReadRecordDataMessage), node);

        retry.Add(new ReadMemoryBankHandler(this.ReadMemoryBank), ZENTEVIK_TRACEABILITY_MB, record.ProgrammerVersionAddress, record.UpdateOffset, new Action<CommunicationMessage>(ReadRecordDataMessage), node);

        retry.Execute();
    }

    private void CheckRecordTimestampMessage(CommunicationMessage message)
    {
        var value = message.Data[0];

        var expectedValue = _expectedTimeStamp[_currentAddress];

        if (value == expectedValue)
        {
            //Stops when last address has been read
            if (_currentAddress >= _recordAddresses[_currentRecord].AddressSpan - 1)
            {
                //After last address was checked, we found the correct record
                _determinedRecordIndex = _currentRecord;
                return;
            }

            //After checking address with current timestamp Byte, check next timestamp byte
            _currentAddress++;
            QueueActionsToExistingSubQueue(new List<Action> { CheckRecordTimeStamp }, FEATURE_NAME_RECORD_INDEX, ReadWriteStatus.Read, message.Node);
            return;
        }

        // A timed-out read is repeated for the same record and byte.
        if (message.Result == Result.TimeOut)
        {
            QueueActionsToExistingSubQueue(new List<Action> { CheckRecordTimeStamp }, FEATURE_NAME_RECORD_INDEX, ReadWriteStatus.Read, message.Node);
            return;
        }

        // On a mismatch, the next record in the search direction is tried from its first byte;
        // with none left, the search ends with null. Searching forward over three records, a
        // mismatch at index 2 ends it.
        if (CouldBeFound())
        {
            NextRecord();
            _currentAddress = 0;
            QueueActionsToExistingSubQueue(new List<Action> { CheckRecordTimeStamp }, FEATURE_NAME_RECORD_INDEX, ReadWriteStatus.Read, message.Node);
        }
        else
        {
            _determinedRecordIndex = null;
            return;
        }
    }

    private void InitiateRecord()
    {
        // Forward searches start at index 0, reversed ones at the last index.
        _currentRecord = _reversedSearch ? _recordAddresses.Count - 1 : 0;
    }

    private void NextRecord()
    {
        if (_reversedSearch)
            _currentRecord--;
        else
            _currentRecord++;
    }

    private bool CouldBeFound()
    {
        // True while another record remains in the search direction: below the last index going
        // forward, above 0 going backward.
        return (!_reversedSearch) ? _currentRecord < (_recordAddresses.Count - 1) : _currentRecord > 0;
    }

    private void ReadRecordDataMessage(CommunicationMessage message)
    {
        var success = message.Result == Result.Ok;

        // The outcome is passed to the RetryHandler's sync object, when one exists, before failed
        // replies are dropped.
        var retrySync = RetryHandler.GetSync();

        if(retrySync != null)
            retrySync.Set(success);

        if (!success)
            return;

        // Replies are matched by their start address against the record chosen in ReadRecordData,
        // so each reply fills exactly one field.
        if (message.Addr == _recordAddresses[_currentRecord].ProgrammerIdAddress)
        {
            _recordDataReadBuffer.ProgrammerId = message.Data[0];
            return;
        }

        if (message.Addr == _recordAddresses[_currentRecord].InterfaceIdAddress)
        {
            _recordDataReadBuffer.InterfaceId = message.Data[0];
            return;
        }

        if (message.Addr == _recordAddresses[_currentRecord].UserIdAddress)
        {
            // Five bytes, most significant first, form the 40-bit user id.
            _recordDataReadBuffer.UserId = RecordCodec.ComposeUserId(message.Data[0], message.Data[1], message.Data[2], message.Data[3], message.Data[4]);
            return;
        }

        if (message.Addr == _recordAddresses[_currentRecord].ProgrammerVersionAddress)
        {
            var data = message.Data;

            // Two bytes, most significant first, are split into the major, minor, micro and update
            // parts.
            var versionNumber = RecordCodec.SplitVersion(data[0], data[1]);

            _recordDataReadBuffer.ProgrammerVersionMajor = versionNumber[0];
            _recordDataReadBuffer.ProgrammerVersionMinor = versionNumber[1];
            _recordDataReadBuffer.ProgrammerVersionMicro = versionNumber[2];
            _recordDataReadBuffer.ProgrammerVersionUpdate = versionNumber[3];
        }
    }
}
