/*
 * Base for parsing one text line of a hex record. Parse runs the subclass steps IsRecordType,
 * DecodeLine, ParseFields and VerifyChecksum in that order, and stops as soon as HasError turns
 * false. Subclasses fill the protected-set properties during these steps, and callers read them
 * after Parse.
 */
using System;

internal abstract class HexRecordBase
{
    private readonly string _line;
    private Boolean _valid = true;
    private byte _length;
    private byte[] _hexData = new byte[0];
    private int _address;
    private byte _checkSum;

    public abstract bool IsEndOfFile();

    protected HexRecordBase(string line)
    {
        _line = line;
    }

    /// <summary>
    /// True means the line is still accepted. It starts true, and each step rejects a line by
    /// setting it false.
    /// </summary>
    public Boolean HasError
    {
        get { return _valid; }
        protected set { _valid = value; }
    }
    public byte ByteCount
    {
        get { return _length; }
        protected set { _length = value; }
    }
    public byte[] Data2
    {
        get { return _hexData; }
        protected set { _hexData = value; }
    }
    public int Address
    {
        get { return _address; }
        protected set { _address = value; }
    }
    public byte Checksum
    {
        get { return _checkSum; }
        protected set { _checkSum = value; }
    }

    /// <summary>
    /// Process the line and set whether the line is valid
    /// </summary>
    internal void Parse()
    {
        if (!IsRecordType(_line))
        {
            HasError = false;
            return;
        }

        // get hex data from the line in a byte array
        byte[] hexByteArray = DecodeLine(_line);

        // convert the hex data to record type, new scan address(or new lin address), data
        if (!HasError) return; // if the line was invalid return
        // DecodeLine already set HasError false on failure, so this only receives a fully decoded
        // array.
        ParseFields(hexByteArray);

        if (!HasError) return;
        VerifyChecksum(hexByteArray);
    }

    protected abstract Boolean IsRecordType(string line);
    protected abstract byte[] DecodeLine(string line);
    protected abstract void ParseFields(byte[] hexByteArray);
    protected abstract void VerifyChecksum(byte[] hexByteArray);

    protected byte[] ConvertHexToBytes(string lineToProcess)
    {
        byte[] hexDataReturn;
        // Each byte takes two characters, so an odd trailing character is dropped; a length of 7
        // yields 3 bytes.
        uint hexDataLength = (uint)lineToProcess.Length / 2;
        hexDataReturn = new byte[hexDataLength];

        for (int i = 0; i < hexDataLength;)
        {
            string hexPair = lineToProcess.Substring(i * 2, 2);
          
            byte newByte;

            try
            {
                newByte = Convert.ToByte(hexPair, 16);
                hexDataReturn[i] = newByte;
            }
            catch (FormatException)
            {
                // A non-hex pair such as "G1" rejects the whole line, and an empty array is
                // returned instead of partial bytes.
                HasError = false;
                byte[] ret;
                ret = new byte[0];
                return ret;
            }
            i++;
        }
        return hexDataReturn;
    }
}
