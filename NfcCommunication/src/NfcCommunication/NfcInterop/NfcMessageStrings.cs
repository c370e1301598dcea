namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Names of the reader entries: the automatic choice, the CR95HF reader type and the hardware
    /// names of the supported readers.
    /// </summary>
    internal static class NfcMessageStrings
    {
        internal const string Autoconnect = "Autoconnect";
        internal const string CR95HF = "CR95HF";
        internal const string ZentevikLCN9610HardwareName = "LCN9610";
        internal const string ZentevikLCN9620HardwareName = "LCN9620";
        internal const string ZentevikLCN9630HardwareName = "LCN9630";
    }
}
