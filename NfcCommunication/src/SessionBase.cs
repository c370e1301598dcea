using System;
using System.Linq;
using NfcCommunication;
using Utility;

/// <summary>
/// Abstract class of communication modes of the Nfc communication interface
/// </summary>
internal abstract class SessionBase
{
    //// Constants of header information
    protected const int MAX_ALLOWED_MBS_DEFAULT = 20;
    protected const int BYTES_PER_MEMORYBANK = 6;
    protected const int CRC_START_LOC = 0;
    protected const int HEADER_START_LOC = 1;
    protected const int TAGTYPE_START_LOC = 2;
    protected const int HEADER_LENGTH_CRC_CALCULATION = 5;
    protected const int MIN_SUPPORTED_HEADER_VERSION = 1;
    protected const int MAX_SUPPORTED_HEADER_VERSION = 5;

    /// <summary>
    /// The start location of write protect bytes (dirty bits)
    /// </summary>
    protected const int MO_DIRTY_BYTES_SECTOR_1_START = 124;

    /// <summary>
    /// The length of write protect bytes (dirty bits)
    /// </summary>
    protected const int MO_DIRTY_BYTES_LENGTH_SECTOR_1 = 4;

    /// <summary>
    /// Decoded segments of a valid tag header
    /// </summary>
    private int _dataLength;
    private MemoryMapper _mifareUltralightCHeader;
    private int _maxSector0MemBank;

    /// <summary>
    /// Template steps that ReadTag calls in a fixed order, with ResetState always first. HeaderInfo
    /// is never assigned in this class, so these steps must fill it before its flags are read.
    /// </summary>
    protected abstract void ResetState();
    protected abstract void ValidateHeader(byte[] receivedData);
    protected abstract void CheckValidNumberOfMemorybanks(byte[] receivedData);
    protected abstract byte[] GetDataBytes(byte[] receivedData);
    protected abstract void CommitPayload(byte[] receivedData);
    protected abstract byte[] ConvertSector1Data(byte[] receivedData, int maxNumberOfSector1Mbs);
    protected abstract CommandHandler CreateResult(CommAdapter adapter);

    /// <summary>
    /// Initializes a new instance of the <see cref="SessionBase" /> class.
    /// </summary>
    internal SessionBase()
    {
        // MaxSectorCount caps Flag3, and BytesPerBlock scales Flag3 into the checksum length.
        MaxSectorCount = ProtocolConstants.qx(27);
        BytesPerBlock = ProtocolConstants.qx(7);
    }

    /// <summary>
    /// Gets or sets the number of bytes per memory bank
    /// </summary>
    protected int BytesPerBlock { get => _dataLength; set => _dataLength = value; }

    /// <summary>
    /// Gets or sets the decoded header of the tag
    /// </summary>
    protected MemoryMapper HeaderInfo { get => _mifareUltralightCHeader; set => _mifareUltralightCHeader = value; }

    /// <summary>
    /// Gets or sets the maximum number of allowed memory banks.
    /// </summary>
    protected int MaxSectorCount { get => _maxSector0MemBank; set => _maxSector0MemBank = value; }

    /// <summary>
    /// Decode received tag data, validate header and checksum and create a <see cref="CommandHandler" /> for the tag
    /// </summary>
    /// <param name="adapter">Data adapter innformation</param>
    /// <param name="receivedData"><c>byte</c> array with received data of tag</param>
    /// <param name="maxNumberOfSector1Mbs"><c>int</c> value with maximum number of sector 1 memory banks</param>
    /// <returns>
    /// <see cref="CommandHandler" /> <br />The handler created for the tag.
    /// </returns>
    internal CommandHandler ReadTag(CommAdapter adapter, byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        ResetState();

        ValidateHeader(receivedData);

        if (HeaderInfo.Flag1 < ProtocolConstants.qx(4) || HeaderInfo.Flag1 > ProtocolConstants.qx(5))
        {
            throw new NotSupportedException(string.Format(Strings.LocalizedString15));
        }

        CheckValidNumberOfMemorybanks(receivedData);

        // Flag3 acts as a bank count. It chooses how the received data is cut and sets how many
        // bytes the checksum covers.
        if (HeaderInfo.Flag3 > MaxSectorCount)
        {
            throw new ArgumentException(string.Format(Strings.LocalizedString08));
        }

        // This overload returns nothing and only fills HeaderInfo.Data. The overload below
        // produces the data that is actually used.
        GetHeader(receivedData);

        var tagData = GetHeader(receivedData, maxNumberOfSector1Mbs);

        tagData = ConvertSector1Data(tagData, maxNumberOfSector1Mbs);

        // Length grows linearly with Flag3: each extra bank adds BytesPerBlock bytes on top of a
        // fixed part.
        var dataLength = HeaderInfo.Flag3 * BytesPerBlock + ProtocolConstants.qx(5);

        byte[] dataOnly;

        try
        {
            // Concat all data memory banks
            dataOnly = new byte[dataLength];
            // A source shorter than the claimed length makes the copy throw. GetDataBytes also
            // runs inside the try, so its argument errors are reported as the same localized size
            // error.
            Buffer.BlockCopy(GetDataBytes(tagData), ProtocolConstants.qx(4), dataOnly, ProtocolConstants.qx(3), dataLength);

        }
        catch (Exception e) when (e is ArgumentOutOfRangeException || e is ArgumentException)
        {
            throw new ArgumentException(string.Format(Strings.LocalizedString04));
        }

        // Calculated checksum
        var cs = Calculation.CalculateCheckSum(dataOnly);

        // On a mismatch nothing is committed and no handler is created.
        if (!cs.Equals(HeaderInfo.Flag0))
        {
            throw new ArgumentException(string.Format(Strings.LocalizedString03));
        }

        // Reached only after every header, size and checksum check has passed.
        CommitPayload(tagData);

        return CreateResult(adapter);
    }

    /// <summary>
    /// Takes the byte array of the received data and copies the header part to 
    /// <see cref="HeaderInfo"/>
    /// </summary>
    /// <param name="receivedData">The received data byte array from the communication adapter</param>
    private void GetHeader(byte[] receivedData)
    {
        HeaderInfo.Data = new byte[ProtocolConstants.qx(2)];

        for (var i = ProtocolConstants.qx(3); i < ProtocolConstants.qx(2); i += ProtocolConstants.qx(4))
        {
            HeaderInfo.Data[i] = receivedData[ProtocolConstants.qx(MAX_ALLOWED_MBS_DEFAULT) + i];
        }
    }

    /// <summary>
    /// Gets the header of received data
    /// </summary>
    /// <param name="receivedData">The received data from the tag</param>
    /// <param name="maxNumberOfSector1Mbs">The maximum number of sector 1 mbs.</param>
    /// <returns>
    /// A byte[] array of header of tag
    /// </returns>
    private byte[] GetHeader(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        // When the header claims more banks than sector 1 may hold, the leading bytes up to
        // qx(MAX_ALLOWED_MBS_DEFAULT) are joined with the bytes from qx(33) on, and the bytes in
        // between are dropped. Otherwise the data passes through unchanged.
        return maxNumberOfSector1Mbs < HeaderInfo.Flag3
            ? receivedData.Take(ProtocolConstants.qx(MAX_ALLOWED_MBS_DEFAULT)).Concat(receivedData.Skip(ProtocolConstants.qx(33))).ToArray()
            : receivedData;
    }
}
