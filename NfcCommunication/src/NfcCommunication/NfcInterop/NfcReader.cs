namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// One connected NFC reader, as the reader detection lists it.
    /// </summary>
    public class NfcReader
    {
        public string UniqueId { get; set; }

        public string ReaderName { get; set; }

        public ReaderType Type { get; set; }
    }
}
