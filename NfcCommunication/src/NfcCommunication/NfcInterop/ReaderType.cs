namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Kind of an entry in the list of connected readers: the automatic choice of the first
    /// reader, or a CR95HF reader.
    /// </summary>
    public enum ReaderType
    {
        Autoconnect,
        CR95HF
    }
}
