namespace NfcCommunication
{
    /// <summary>
    /// The entries of the string resources that the settings, the node properties and the device
    /// details use besides those above. The parameter names (NFC_PVAL_*, SerialNumber,
    /// FirmwareVersion, UIDType, UID) are the names of the memory bank parameters in the memory
    /// banks database.
    /// </summary>
    internal partial class Strings
    {
        internal static string NoPorts => ResourceManager.GetString("NoPorts", resourceCulture);
        internal static string ChooseAdapter => ResourceManager.GetString("ChooseAdapter", resourceCulture);
        internal static string Adapter => ResourceManager.GetString("Adapter", resourceCulture);
        internal static string Port => ResourceManager.GetString("Port", resourceCulture);
        internal static string ComSettings => ResourceManager.GetString("ComSettings", resourceCulture);
        internal static string SerialNumber => ResourceManager.GetString("SerialNumber", resourceCulture);
        internal static string FirmwareVersion => ResourceManager.GetString("FirmwareVersion", resourceCulture);
        internal static string UIDType => ResourceManager.GetString("UIDType", resourceCulture);
        internal static string UID => ResourceManager.GetString("UID", resourceCulture);
        internal static string NFC_PVAL_IDENTIFICATION_NAME => ResourceManager.GetString("NFC_PVAL_IDENTIFICATION_NAME", resourceCulture);
        internal static string NFC_PVAL_VERSION_SUPPORTED => ResourceManager.GetString("NFC_PVAL_VERSION_SUPPORTED", resourceCulture);
        internal static string NFC_PVAL_FIRST_VERSION => ResourceManager.GetString("NFC_PVAL_FIRST_VERSION", resourceCulture);
        internal static string NFC_PVAL_SECOND_VERSION => ResourceManager.GetString("NFC_PVAL_SECOND_VERSION", resourceCulture);
        internal static string NFC_PVAL_DEVICE_TYPE => ResourceManager.GetString("NFC_PVAL_DEVICE_TYPE", resourceCulture);
        internal static string NFC_VERSION_FORMAT_TWO_NUM => ResourceManager.GetString("NFC_VERSION_FORMAT_TWO_NUM", resourceCulture);
        internal static string NFC_VERSION_NOT_SUPPORTED => ResourceManager.GetString("NFC_VERSION_NOT_SUPPORTED", resourceCulture);
        internal static string UnexpectedValue => ResourceManager.GetString("UnexpectedValue", resourceCulture);
    }
}
