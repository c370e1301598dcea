/*
 * Decodes one text line of a hex record into bytes and fields. DecodeLine reads a fixed-length
 * record-type prefix, which also chooses the address width and whether data is allowed, then
 * converts the remaining text from hex. ParseFields splits those bytes into a count byte, an
 * address, a data block and a trailing checksum, and VerifyChecksum sums every byte. The width and
 * data flag are instance state set during DecodeLine, so ParseFields gives matching results only
 * after DecodeLine has run on the same line.
 */
using System;
using System.Globalization;
using System.Linq;

internal class IntelHexRecord : HexRecordBase
{
    private const string START_CODE = "s";

    /// <summary>
    /// Set by RecordTypeFromString; when false, ParseFields marks an error on any record that still
    /// carries data bytes.
    /// </summary>
    private bool _typeHasData;
    /// <summary>
    /// Address width in bytes for the current record type. RecordTypeFromString overwrites it for
    /// each decoded line, and ParseFields uses it in the length checks, the address loop and the
    /// data offset.
    /// </summary>
    private byte _numberOfAddressBytes = (byte)ValueTable.vt(2);
    private RecordType _currentRecordType;

    internal IntelHexRecord(string line)
        : base(line)
    {
    }

    internal RecordType CurrentRecordType
    {
        get => _currentRecordType;
        private set => _currentRecordType = value;
    }

    /// <summary>
    /// Reads CurrentRecordType, so it only means something after DecodeLine has classified the
    /// line.
    /// </summary>
    public override bool IsEndOfFile() => (int)CurrentRecordType == ValueTable.vt(8);

    protected override bool IsRecordType(string line)
        => line.StartsWith(ConstantSource.vq(28710), ValueTable.vt(1) != 0, CultureInfo.InvariantCulture);

    protected override byte[] DecodeLine(string line)
    {
        // The type text is taken from the start of the line; a line shorter than that length makes
        // Substring throw.
        var recordTypeText = line.Substring(ValueTable.vt(0), ValueTable.vt(2));

        CurrentRecordType = RecordTypeFromString(recordTypeText);
        // The type text is stripped so that only hex characters reach the byte conversion.
        var data = line.Replace(recordTypeText, string.Empty);
        return base.ConvertHexToBytes(data);
    }

    protected override void ParseFields(byte[] hexByteArray)
    {
        // Rejects arrays too short to hold the leading count byte and the address before any field
        // is read.
        if (hexByteArray.Length < ValueTable.vt(2) + _numberOfAddressBytes)
        {
            HasError = ValueTable.vt(0) != 0;
            return;
        }

        // The first byte is the record's own count; the next two checks tie it to the address
        // width and to the real array length.
        var byteCount = hexByteArray[ValueTable.vt(0)];

        if (byteCount < ValueTable.vt(1) + _numberOfAddressBytes)
        {
            HasError = ValueTable.vt(0) != 0;
            return;
        }

        if (hexByteArray.Length != ValueTable.vt(1) + byteCount)
        {
            HasError = ValueTable.vt(0) != 0;
            return;
        }

        // Data length is the count less the address bytes and one more table value, which keeps
        // the copy and the checksum read below inside the array checked above.
        ByteCount = (byte)(byteCount - _numberOfAddressBytes - ValueTable.vt(1));
        Data2 = new byte[ByteCount];

        var address = ValueTable.vt(0);
        // Shifts the running value and adds each address byte in turn, so the first address byte
        // ends up most significant.
        for (var index = ValueTable.vt(0); index < _numberOfAddressBytes; index += ValueTable.vt(1))
        {
            address = address << ValueTable.vt(5);
            address += hexByteArray[ValueTable.vt(1) + index];
        }

        Address = address;

        var dataStart = _numberOfAddressBytes + ValueTable.vt(1);
        Array.Copy(hexByteArray, dataStart, Data2, ValueTable.vt(0), ByteCount);
        Checksum = hexByteArray[dataStart + ByteCount];

        // A type without data must have an empty data block, even when its layout parsed
        // correctly.
        if (!_typeHasData && Data2.Any())
        {
            HasError = ValueTable.vt(0) != 0;
        }
    }

    protected override void VerifyChecksum(byte[] hexByteArray)
    {
        var sum = (byte)ValueTable.vt(0);

        // Adding into a byte wraps on overflow, so the loop yields the sum of every byte, checksum
        // included, modulo 256.
        for (var index = ValueTable.vt(0); index < hexByteArray.Length; index += ValueTable.vt(1))
        {
            sum += hexByteArray[index];
        }

        if (sum != ValueTable.vt(9))
        {
            HasError = ValueTable.vt(0) != 0;
            return;
        }

        HasError = ValueTable.vt(1) != 0;
    }

    /// <summary>
    /// Maps the upper-cased type text to a RecordType and, as a side effect, sets the address width
    /// and data flag that ParseFields reads. Several texts share one RecordType but differ in
    /// width.
    /// </summary>
    private RecordType RecordTypeFromString(string recordType)
    {
        RecordType result;
        var upperRecordType = recordType.ToUpper(CultureInfo.InvariantCulture);

        if (upperRecordType == ConstantSource.vq(28728))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(2);
            _typeHasData = ValueTable.vt(1) != 0;
            result = (RecordType)ValueTable.vt(1);
        }
        else if (upperRecordType == ConstantSource.vq(28733))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(2);
            _typeHasData = ValueTable.vt(1) != 0;
            result = (RecordType)ValueTable.vt(2);
        }
        else if (upperRecordType == ConstantSource.vq(28734))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(6);
            _typeHasData = ValueTable.vt(1) != 0;
            result = (RecordType)ValueTable.vt(2);
        }
        else if (upperRecordType == ConstantSource.vq(28723))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(8);
            _typeHasData = ValueTable.vt(1) != 0;
            result = (RecordType)ValueTable.vt(2);
        }
        else if (upperRecordType == ConstantSource.vq(28724))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(2);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(6);
        }
        else if (upperRecordType == ConstantSource.vq(28745))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(6);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(6);
        }
        else if (upperRecordType == ConstantSource.vq(28746))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(8);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(8);
        }
        else if (upperRecordType == ConstantSource.vq(28751))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(6);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(8);
        }
        else if (upperRecordType == ConstantSource.vq(28736))
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(2);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(8);
        }
        else
        {
            _numberOfAddressBytes = (byte)ValueTable.vt(0);
            _typeHasData = ValueTable.vt(0) != 0;
            result = (RecordType)ValueTable.vt(0);
        }

        return result;
    }

    /// <summary>
    /// RecordTypeFromString casts table values to this type and IsEndOfFile compares against one,
    /// so changing these numbers changes both.
    /// </summary>
    internal enum RecordType : int
    {
        Unknown = 0,
        BlockHeader = 1,
        Data = 2,
        RecordCount = 3,
        EndOfBlock = 4,
    }
}
