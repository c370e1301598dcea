namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Result of a call into the native reader library. Success is the comm layer's name for Ok.
    /// </summary>
    public enum NfcResult
    {
        Ok,
        CommunicationError,
        ProtocolError,
        SecurityError,
        DataError,
        ConnectionError,
        FirmwareMismatch,
        Unknown,
        NoData,
        NotConnected,
        NoReaderFound,
        Success = Ok
    }
}
