using System;

internal class HexRecord : HexRecordBase
{
    private const string START_CODE = ":";
    internal enum RecordKind { Data = 0, EndOfFile = 1, ExtendedSegmentAddress = 2, StartSegmentAddress = 3, ExtendedLinearAddress = 4, StartLinearAddress = 5, Unknown = 6 };

    private RecordKind _recordType; // 00:data,01:EOF,02:new xaddr,03:xaddr,04:new laddr,05:laddr
 
   internal HexRecord(string line) : base(line)
    {
    }


    internal RecordKind RecordType
    {
        get { return _recordType; }
    }


    public override bool IsEndOfFile()
    {
        return _recordType == RecordKind.EndOfFile;
    }

    protected override bool IsRecordType(string line)
    {
        return line.StartsWith(START_CODE);
    }

    protected override byte[] DecodeLine(string line)
    {
        string modifiedLine;
        String applicationLine;

        // This removes every marker character, not only the leading one.
        modifiedLine = line.Replace(START_CODE, String.Empty);

        //Check if we have a valid application line and if the total number of bytes is a mulitply of two
       //i.e. A valid byte is represented by two characters
        
        // check if line conatins odd number of  characters and reject it.
       if (modifiedLine.Length % 2 != 0)
        {
            HasError = false;
            return new byte[0]; // to cause the invalid line to be skipped over
        }
        applicationLine = modifiedLine;

        return ConvertHexToBytes(applicationLine);
    }

    protected override void ParseFields(byte[] hexByteArray)
    {
        // hexByteArray was the byte converted reformatted data from the original (string) file data.

        int arrayLength = hexByteArray.Length;
        // The smallest record has a count byte, two address bytes, a type byte and a checksum
        // byte, with no data.
        const int MIN_RECORD_LENGTH = 5;
        if (arrayLength < MIN_RECORD_LENGTH)
        {
            HasError = false;
            return;
        }

        ByteCount = hexByteArray[0];
        // The decoded length must match the declared count exactly. For example, a count of 3
        // needs 8 bytes.
        if (arrayLength != MIN_RECORD_LENGTH + ByteCount)
        {
            HasError = false;
            return;
        }

        Data2 = new byte[ByteCount];
        // The address is big-endian, so bytes 0x12 and 0x34 give 0x1234.
        Address = (hexByteArray[1] << 8) + hexByteArray[2];
        try
        {
            _recordType = (RecordKind)hexByteArray[3];
        }
        catch (InvalidCastException)
        {
            _recordType = RecordKind.Unknown;
            HasError = false;
        }
        // Data starts after the count, address and type bytes. The checksum follows it.
        Array.Copy(hexByteArray, 4, Data2, 0, ByteCount);
        Checksum = hexByteArray[ByteCount + 4];
    }

    protected override void VerifyChecksum(byte[] hexByteArray)
    {
        // hexByteArray was the byte converted reformatted data from the original (string) file data.

        byte checksum = 0;

        for (int i = 0; i < hexByteArray.Length;)
        {
            // Byte addition wraps modulo 256. A valid record sums to zero: for 01 00 00 00 AB, the
            // checksum 0x54 brings 0xAC up to 0x100, which wraps to 0.
            checksum += hexByteArray[i];
            i++;
        }

        if(checksum !=0)
        {
            HasError = false;
        }
        else
        {
            HasError = true;
        }
    }

}
