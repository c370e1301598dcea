namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Texts of the update progress view. The formats follow the defaults shown in
    /// UpdateProgressControl's designer labels.
    /// </summary>
    internal static class ProgressStrings
    {
        internal static string RescheduledString => "{0} device(s) rescheduled";

        internal static string ProgressString => "{0} {1}%";

        internal static string DevicesSuccessfullyUpdatedString => "{0} of {1} device(s) successfully updated";

        internal static string UpdatingString => "Updating remaining {0} device(s) (Attempt {1})";

        internal static string UpdatingStringWithoutAttempt => "Updating remaining {0} device(s)";

        internal static string UnknownState => "Unknown";

        internal static string RestartingState => "Restarting";

        internal static string VerifyRestartState => "Verifying restart";

        internal static string WritePagesState => "Writing pages";

        internal static string VerifyPagesState => "Verifying pages";

        internal static string VerifyVersionState => "Verifying version";

        internal static string FinishedState => "Finished";

        internal static string TransferFile => "Transferring file";

        internal static string TransferPackets => "Transferring packets";

        internal static string VerifyPackets => "Verifying packets";

        internal static string SwitchToNewImage => "Switching to new image";
    }
}
