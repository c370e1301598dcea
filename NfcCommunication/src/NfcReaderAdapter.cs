using System.Text;
using System.Threading;
using NfcCommunication;
using NfcCommunication.NfcInterop;

internal class NfcReaderAdapter : CommAdapter
{
    #region Fields

    /// <summary>
    /// Every reader has one helper block (block 63) that is holding an information about dirty bytes.
    /// </summary>
    private const int MO_DIRTY_BYTES_BLOCK_ADDRESS = 63;

    /// <summary>
    /// The time that is elapsing to the next retry in milliseconds
    /// </summary>
    private const int TIME_BETWEEN_RETRIES_IN_MS = 5;

    /// <summary>
    /// Maximum number of attempts to communicate with reader in case of non-fatal error
    /// </summary>
    private const int MAX_RETRY_COUNT = 4;
    
    /// <summary>
    /// Unique identification of the reader device
    /// </summary>
    private string _deviceUid;

    /// <summary>
    /// Indicates whether the reader has been selected or not
    /// </summary>
    private bool _readerSelected;

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="NfcReaderAdapter"/> class.
    /// </summary>
    internal NfcReaderAdapter()
    {
        _deviceUid = string.Empty;
        _readerSelected = false;
    }

    #endregion Constructor

    #region CommAdapter Interface Implementation

    /// <summary>
    /// Gets the device UID that was last read from the reader
    /// </summary>
    /// <returns>The device UID as string</returns>
    public string GetUniqueChipId()
    {
        return _deviceUid;
    }

    /// <summary>
    /// Gets the last result reported by the reader
    /// </summary>
    /// <returns>One from defined enum values that represents a status of the reader</returns>
    public NfcResult GetLastResult()
    {
        // Before a reader is selected, the native status is not queried. The cast result must be
        // one of the values ToResultValue handles, or converting it will throw.
        return _readerSelected ? (NfcResult)NfcNativeApi.GetReaderStatus() : NfcResult.NoData;
    }

    /// <summary>
    /// Determines whether the reader has data
    /// </summary>
    /// <returns><c>true</c> if the reader has data, otherwise <c>false</c></returns>
    public bool IsTagPresent()
    {
        return _readerSelected ? NfcNativeApi.IsSampleOnReaderAntenna() > 0 : false;
    }

    /// <summary>
    /// Determines whether the reader is idle
    /// </summary>
    /// <returns><c>true</c> if the reader is idle, otherwise <c>false</c></returns>
    public bool IsReaderReady()
    {
        return _readerSelected ? NfcNativeApi.IsSampleOnReaderAntennaMifareClassicOriginal() > 0 : false;
    }

    /// <summary>
    /// Determines whether the reader is connected
    /// </summary>
    /// <returns><c>true</c> if the reader is connected, otherwise <c>false</c></returns>
    public bool IsConnected()
    {
        return _readerSelected ? NfcNativeApi.IsSampleOnReaderAntennaNTag() > 0 : false;
    }

    /// <summary>
    /// Reads the device UID from the reader and stores it
    /// </summary>
    /// <returns><c>true</c> if the reader reported success, otherwise <c>false</c></returns>
    public bool InventoryIso144443A()
    {
        // When no reader is selected, any UID stored earlier is kept and returned by GetUniqueChipId.
        if (!_readerSelected)
            return false;

        StringBuilder stringOut = new StringBuilder();

        byte testResult = NfcNativeApi.ReadDeviceUid(stringOut);

        // The UID is stored even when the reader reports failure, so it can be empty after a
        // failed read.
        _deviceUid = stringOut.ToString();

        // The native call signals success with any non-zero byte.
        return testResult > 0;
    }

    /// <summary>
    /// Gets the reader serial
    /// </summary>
    /// <returns>The reader serial as string</returns>
    public string GetReaderSerial()
    {
        if (!_readerSelected)
            return string.Empty;

        StringBuilder stringOut = new StringBuilder();

        NfcNativeApi.GetFirmwareVersionInfoNTag(stringOut);

        return stringOut.ToString();
    }

    /// <summary>
    /// Gets the reader name
    /// </summary>
    /// <returns>The reader name as string</returns>
    public string GetApplication()
    {
        if (!_readerSelected)
            return string.Empty;

        StringBuilder stringOut = new StringBuilder();

        NfcNativeApi.GetTagInitialUid(stringOut);

        return stringOut.ToString();
    }

    /// <summary>
    /// Gets the reader id byte
    /// </summary>
    /// <returns>Byte value reported by the reader, or <c>null</c> if no reader is selected</returns>
    public byte? GetHardwareVersion()
    {
        if (!_readerSelected)
            return null;

        // The native status is ignored. The byte is returned as the call left it.
        NfcNativeApi.GetSampleInformationNDEFType(out byte ndefType);

        return ndefType;
    }

    /// <summary>
    /// Gets the reader version
    /// </summary>
    /// <returns>The reader version as string</returns>
    public string GetVersion()
    {
        if (!_readerSelected)
            return string.Empty;

        StringBuilder stringOut = new StringBuilder();

        NfcNativeApi.GetSampleInformationTraceData(stringOut);

        return stringOut.ToString();
    }

    /// <summary>
    /// Gets the status of the reader
    /// </summary>
    /// <returns>One from defined enum values that represents a status of the reader</returns>
    public NfcResult ConfigureReaderMode()
    {
        return _readerSelected ? (NfcResult)NfcNativeApi.StartReaderSelectionDialog() : NfcResult.NoData;
    }

    /// <summary>
    /// Method for writing to a tag memory in a current tag session
    /// </summary>
    /// <param name="block">Index of the block where write operation should start</param>
    /// <param name="value">The data to write to the tag memory</param>
    /// <returns>Result value instance that represents the status of the operation</returns>
    public ResultValue WriteBlock(int block, byte[] value)
    {
        // Starting at Unknown makes the first attempt run without the 5 ms pause. A retry that
        // follows an Unknown result also skips the pause.
        NfcResult result = NfcResult.Unknown;

        if (_readerSelected)
        {
            int toRead = 0;
            int counterResets = 0;

            do
            {
                if (result != NfcResult.Unknown)
                    Thread.Sleep(TIME_BETWEEN_RETRIES_IN_MS);

                result = (NfcResult)NfcNativeApi.WriteTagMemoryAt(block, Utility.Conversion.ParseByteArrayToHexString(value));

                // For the dirty-bytes block, a communication error resets the attempt counter.
                // Writes to block 63 therefore get extra retries while the reader reports
                // CommunicationError, with the counter reset at most MAX_RETRY_COUNT times.
                // Any other block stops after MAX_RETRY_COUNT (4) attempts,
                // with at most 3 pauses of 5 ms between them.
                if ((block == MO_DIRTY_BYTES_BLOCK_ADDRESS) && (result == NfcResult.CommunicationError) && (counterResets++ < MAX_RETRY_COUNT))
                    toRead = 0;
                else
                    toRead++;
            }
            while ((result != NfcResult.Ok) && (toRead < MAX_RETRY_COUNT));
        }
        else
            result = NfcResult.NoData;

        return result.ToResultValue();
    }

    /// <summary>
    /// Method for reading the tag memory in a current tag session
    /// </summary>
    /// <param name="block">Index of the block where read operation should start</param>
    /// <param name="nfcData">The read data</param>
    /// <returns>Result value instance that represents the status of the operation</returns>
    public ResultValue ReadBlock(int block, out byte[] nfcData)
    {
        NfcResult result = NfcResult.Unknown;

        // The caller always gets a non-null array. It stays empty unless some attempt returns Ok.
        nfcData = new byte[0];

        if (_readerSelected)
        {
            StringBuilder stringOut;

            int toRead = 0;

            do
            {
                if (result != NfcResult.Unknown)
                    Thread.Sleep(TIME_BETWEEN_RETRIES_IN_MS);

                // A new builder on each attempt keeps text from a failed attempt out of the next
                // parse.
                stringOut = new StringBuilder();

                result = (NfcResult)NfcNativeApi.ReadTagMemoryAt(block, stringOut);

                // Only an Ok result is parsed. The loop ends on the same attempt, so nfcData holds
                // the data from the successful read.
                if (result == NfcResult.Ok)
                    nfcData = Utility.Conversion.ParseHexStringToByteArray(stringOut.ToString());

                toRead++;
            }
            while ((result != NfcResult.Ok) && (toRead < MAX_RETRY_COUNT));
        }
        else
            result = NfcResult.NoData;

        return result.ToResultValue();
    }

    /// <summary>
    /// Method for selecting one instances of NFC reader (if there are more reader attached to the
    /// system). Method must be called before some other method calls
    /// </summary>
    /// <param name="reader">The instance of <see cref="NfcReader"/> class that contains the information
    /// for the reader that is selected to the system</param>
    public void Connect(NfcReader reader)
    {
        // The flag is set only after the native call returns, so an exception there leaves the
        // adapter unselected. Disconnect clears it.
        NfcNativeApi.SelectReaderFromList(reader.UniqueId, reader.ReaderName);

        _readerSelected = true;
    }

    /// <summary>
    /// Method for setting the ODM ID
    /// </summary>
    /// <param name="odmId">The integer representation of the ODM ID</param>
    public void SetOdmId(int odmId)
    {
        // This call does not check whether a reader is selected, unlike most other members.
        NfcNativeApi.SetCompanyOdm(odmId);
    }

    /// <summary>
    /// Resets the NFC reader, if it is selected
    /// </summary>
    public void ResetReader()
    {
        if (_readerSelected)
            NfcNativeApi.ResetReader();
    }

    /// <summary>
    /// Resets the selected reader and leaves it
    /// </summary>
    /// <returns><c>true</c> if a reader was selected, otherwise <c>false</c></returns>
    public bool Disconnect()
    {
        bool wasSelected = _readerSelected;

        ResetReader();

        _readerSelected = false;

        return wasSelected;
    }

    /// <summary>
    /// Switches the RF field of the selected reader on
    /// </summary>
    /// <returns><c>true</c> if the reader reported success, otherwise <c>false</c></returns>
    public bool WriteRfSwitchOn()
    {
        return _readerSelected && (NfcResult)NfcNativeApi.SwitchRfOn() == NfcResult.Ok;
    }

    /// <summary>
    /// Gives access to the tag memory past sector 1
    /// </summary>
    /// <returns>Result value instance that represents the status of the operation</returns>
    public ResultValue EnableExtendedMemoryAccess()
    {
        return _readerSelected ? ((NfcResult)NfcNativeApi.EnableExtendedMemoryAccess()).ToResultValue() : ResultValue.NoData;
    }

    /// <summary>
    /// Starts a new read of the tag memory from sector 1: the reader is reset, so access past
    /// sector 1 must be enabled again
    /// </summary>
    public void PrepareMemoryRead()
    {
        ResetReader();
    }

    /// <summary>
    /// Prepares the reader for memory bank reads and writes anywhere in the tag memory
    /// </summary>
    public void Initialize()
    {
        EnableExtendedMemoryAccess();
    }

    #endregion CommAdapter Interface Implementation
}
