namespace NfcCommunication.NfcInterop
{
    public enum NfcResult
    {
        Ok,
        CommunicationError,
        ProtocolError,
        SecurityError,
        DataError,
        ConnectionError,
        FirmwareMismatch,
        Unknown
    }
}
