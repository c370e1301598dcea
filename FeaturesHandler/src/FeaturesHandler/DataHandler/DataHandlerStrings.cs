namespace FeaturesHandler.DataHandler
{
    /// <summary>
    /// Messages of the feature data handlers and their facade. Format items are noted where a
    /// text takes them.
    /// </summary>
    internal static class DataHandlerStrings
    {
        public static string Delimiter => ", ";
        public static string UnknownFeaturePrivilege => "The feature has no known privilege.";
        // {0} names of the features lacking the privilege
        public static string NoReadPrivilege => "No privilege to read: {0}.";
        public static string NoWritePrivilege => "No privilege to write: {0}.";
        public static string NoResetPrivilege => "No privilege to reset: {0}.";
        public static string NoVerifyPrivilege => "No privilege to verify: {0}.";
        public static string VerifyReadFailed => "Verification failed: the settings could not be read back from the device.";
        public static string WriteBeforeVerifyFailed => "Verification failed: the settings could not be written to the device.";
        public static string VerifyMismatch => "Verification failed: the settings read back differ from the settings written.";

        public static string DH_Error_InvalidFeatureType => "The feature type is invalid.";
        public static string DH_Error_ScriptNotFound => "The feature script was not found.";
        public static string DH_Error_InvalidSettings => "The feature settings are invalid.";
        public static string DH_Error_InvalidWritePrivilege => "No privilege to write the feature.";
        public static string DH_Error_InvalidResetPrivilege => "No privilege to reset the feature.";
        public static string DH_FormatException_InvalidWriteScript => "The feature script is invalid.";
        public static string DH_FormatException_InvalidReadCommand => "The read command is invalid.";
        public static string DH_FormatException_InvalidWriteCommand => "The write command is invalid.";
        public static string DH_FormatException_NoReadPrivilege => "No privilege to read the feature.";
        public static string DH_FormatException_StillReadingWrite => "No data is pending from the device.";
        public static string DH_FormatException_StillReadingWriting => "No data is pending from the device.";
        // {0} feature id
        public static string DH_FormatException_InvalidDataForMasterDevice => "The data read for feature {0} is invalid for the master device.";
        public static string DH_SUCCESS_ReadWrite => "Completed successfully.";
        public static string DH_SUCCESS_Read => "Completed with errors.";
    }
}
