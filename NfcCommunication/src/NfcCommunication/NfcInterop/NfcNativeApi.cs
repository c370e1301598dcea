using System.Runtime.InteropServices;
using System.Text;

namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Calls into the native NFC reader library. Text comes back in the caller's StringBuilder;
    /// the int results are NfcResult numbers unless the caller reads them as a flag or a count.
    /// </summary>
    internal static class NfcNativeApi
    {
        private const string LIBRARY = "NfcNativeApi.dll";

        [DllImport(LIBRARY)]
        internal static extern int GetReaderInfo(int index, StringBuilder readerName, StringBuilder uniqueId);

        [DllImport(LIBRARY)]
        internal static extern int SelectReaderFromList(string uniqueId, string readerName);

        [DllImport(LIBRARY)]
        internal static extern int StartReaderSelectionDialog();

        [DllImport(LIBRARY)]
        internal static extern int GetReaderStatus();

        [DllImport(LIBRARY)]
        internal static extern int ResetReader();

        [DllImport(LIBRARY)]
        internal static extern int SetCompanyOdm(int odmId);

        [DllImport(LIBRARY)]
        internal static extern int SwitchRfOn();

        [DllImport(LIBRARY)]
        internal static extern int EnableExtendedMemoryAccess();

        [DllImport(LIBRARY)]
        internal static extern int IsSampleOnReaderAntenna();

        [DllImport(LIBRARY)]
        internal static extern int IsSampleOnReaderAntennaMifareClassicOriginal();

        [DllImport(LIBRARY)]
        internal static extern int IsSampleOnReaderAntennaNTag();

        [DllImport(LIBRARY)]
        internal static extern byte ReadDeviceUid(StringBuilder uid);

        [DllImport(LIBRARY)]
        internal static extern int GetFirmwareVersionInfoNTag(StringBuilder serial);

        [DllImport(LIBRARY)]
        internal static extern int GetTagInitialUid(StringBuilder readerName);

        [DllImport(LIBRARY)]
        internal static extern int GetSampleInformationNDEFType(out byte hardwareVersion);

        [DllImport(LIBRARY)]
        internal static extern int GetSampleInformationTraceData(StringBuilder version);

        [DllImport(LIBRARY)]
        internal static extern int ReadTagMemoryAt(int block, StringBuilder hexData);

        [DllImport(LIBRARY)]
        internal static extern int WriteTagMemoryAt(int block, string hexData);
    }
}
