namespace SoftwareUpdate
{
    /// <summary>
    /// Texts of the software update part: file details, the names of the update parts shown with
    /// the progress, and error messages.
    /// </summary>
    internal static class SoftwareUpdateStrings
    {
        internal static string HexTypeNotSupported => "The hex file type is not supported.";

        internal static string DisplayableHardwareVersion => "Hardware version";

        internal static string DisplayableSoftwareVersion => "Software version";

        internal static string DisplayableFirmwareSize => "Firmware size";

        internal static string PrepareSoftwareUpdate => "Prepare software update";

        internal static string TransferSoftware => "Transfer software";

        internal static string VerifySoftware => "Verify software";

        internal static string SwitchToNewSoftware => "Switch to new software";

        internal static string IncorrectFeatureSetMapping => "Expected feature {0}, but received {1}.";

        internal static string DisplayableFirmwareDate => "Firmware date";

        internal static string DisplayableFirmwareVersion => "Firmware version";

        internal static string DisplayableVersionFormat => "{0}.{1}";

        internal static string DisplayableFirmwareVersionFormat => "{0}.{1}.{2}";

        internal static string DisplayableFirmwareSizeFormat => "{0} Byte";

        internal static string NotValidUpdateFile => "The update file is not valid.";

        internal static string NumberOfPagesOutOfRange => "Number of pages {0} is out of range.";
    }
}
