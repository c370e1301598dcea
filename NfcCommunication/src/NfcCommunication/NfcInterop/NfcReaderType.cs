namespace NfcCommunication.NfcInterop
{
    public enum NfcReaderType
    {
        Feig,
        St,
        EnumEnd
    }
}
