namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Messages of the firmware update; {0} is a file name or the link type, {1} the link type.
    /// </summary>
    internal static class FirmwareUpdateStrings
    {
        internal static string FirmwareFileMissing => "The firmware file {0} for the {1} interface could not be found.";

        internal static string FirmwareUpdateNotInitialized => "The firmware update was not prepared.";

        internal static string FirmwareUpdateFailed => "The firmware update of the {0} interface failed.";

        internal static string SetUpdateFlagFailedText => "The fallback flag of the {0} interface could not be written.";
    }
}
