/*
 * Turns software update enum values into the display texts held in SoftwareUpdateFormStrings.
 * GetUpdateProcessFailureReasonString is an extension method that maps each failure reason to its
 * own text. GetSupportedStateString maps an update support state and reuses the failure text to
 * explain a NotSupported state. Neither method throws for a value it does not list: failure
 * reasons fall back to the generic failed text, and support states fall back to their enum name.
 */
using SoftwareUpdateInterface;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Methods to convert SoftwareUpdate enums to string
    /// </summary>
    internal static class SoftwareUpdateEnumsToString
    {
        /// <summary>
        /// Called as reason.GetUpdateProcessFailureReasonString(). Each case returns one resource
        /// string, and the cases are grouped by name prefix: general results, then Verify, Transfer
        /// and SwitchImage.
        /// </summary>
        internal static string GetUpdateProcessFailureReasonString(this UpdateProcessFailureReason reason)
        {
            switch (reason)
            {
                case UpdateProcessFailureReason.Unknown: return SoftwareUpdateFormStrings.Unknown;
                case UpdateProcessFailureReason.Failed: return SoftwareUpdateFormStrings.FailedText;
                // Ok has its own text here, whereas GetSupportedStateString treats Ok as meaning
                // no failure detail at all.
                case UpdateProcessFailureReason.Ok: return SoftwareUpdateFormStrings.OkText;
                case UpdateProcessFailureReason.FlashIoFailure: return SoftwareUpdateFormStrings.FlashIoFailure;
                
                // VerifySwVersionTooLow and SwitchImageSwVersionTooLow are separate members with
                // separate strings, so the text keeps the two cases apart.
                case UpdateProcessFailureReason.VerifyUuIdMismatch: return SoftwareUpdateFormStrings.VerifyUuIdMismatch;
                case UpdateProcessFailureReason.VerifyHwVersionMismatch: return SoftwareUpdateFormStrings.VerifyHwVersionMismatch;
                case UpdateProcessFailureReason.VerifySwVersionTooLow: return SoftwareUpdateFormStrings.VerifySwVersionTooLow;
                case UpdateProcessFailureReason.VerifySwVersionIsEqual: return SoftwareUpdateFormStrings.VerifySwVersionIsEqual;

                case UpdateProcessFailureReason.TransferFilePacketsOutOfRange: return SoftwareUpdateFormStrings.TransferFilePacketsOutOfRange;
                case UpdateProcessFailureReason.TransferFileInvalidMode: return SoftwareUpdateFormStrings.TransferFileInvalidMode;
                case UpdateProcessFailureReason.TransferFileFailed1: return SoftwareUpdateFormStrings.TransferFileFailed1;
                case UpdateProcessFailureReason.TransferFileFailed2: return SoftwareUpdateFormStrings.TransferFileFailed2;
                case UpdateProcessFailureReason.TransferFileFailed3: return SoftwareUpdateFormStrings.TransferFileFailed3;
                case UpdateProcessFailureReason.TransferFileFailed4: return SoftwareUpdateFormStrings.TransferFileFailed4;
                case UpdateProcessFailureReason.TransferFileFailed5: return SoftwareUpdateFormStrings.TransferFileFailed5;
                case UpdateProcessFailureReason.TransferFilePacketFileIdMismatch: return SoftwareUpdateFormStrings.TransferFilePacketFileIdMismatch;
                case UpdateProcessFailureReason.TransferFilePacketFileNumberMismatch: return SoftwareUpdateFormStrings.TransferFilePacketFileNumberMismatch;
                case UpdateProcessFailureReason.TransferPacketCrcNok: return SoftwareUpdateFormStrings.TransferPacketCrcNok;
                case UpdateProcessFailureReason.TransferPacketFailed1: return SoftwareUpdateFormStrings.TransferPacketFailed1;
                case UpdateProcessFailureReason.TransferPacketFailed2: return SoftwareUpdateFormStrings.TransferPacketFailed2;
                case UpdateProcessFailureReason.TransferPacketFailed3: return SoftwareUpdateFormStrings.TransferPacketFailed3;
                case UpdateProcessFailureReason.TransferPacketFailed4: return SoftwareUpdateFormStrings.TransferPacketFailed4;
                case UpdateProcessFailureReason.TransferPacketFailed5: return SoftwareUpdateFormStrings.TransferPacketFailed5;
                
                case UpdateProcessFailureReason.SwitchImageFileIdMismatch: return SoftwareUpdateFormStrings.SwitchImageFileIdMismatch;
                case UpdateProcessFailureReason.SwitchImageFileTransferIncomplete: return SoftwareUpdateFormStrings.SwitchImageFileTransferIncomplete;
                case UpdateProcessFailureReason.SwitchImageAuthenticationFailed: return SoftwareUpdateFormStrings.SwitchImageAuthenticationFailed;
                case UpdateProcessFailureReason.SwitchImageDecryptFailed: return SoftwareUpdateFormStrings.SwitchImageDecryptFailed;
                case UpdateProcessFailureReason.SwitchImageImageUuIdMismatch: return SoftwareUpdateFormStrings.SwitchImageImageUuIdMismatch;
                case UpdateProcessFailureReason.SwitchImageHwVersionMismatch: return SoftwareUpdateFormStrings.SwitchImageHwVersionMismatch;
                case UpdateProcessFailureReason.SwitchImageSwVersionTooLow: return SoftwareUpdateFormStrings.SwitchImageSwVersionTooLow;
                case UpdateProcessFailureReason.SwitchImageSwVersionIsEqual: return SoftwareUpdateFormStrings.SwitchImageSwVersionIsEqual;
                case UpdateProcessFailureReason.SwitchImageFailed1: return SoftwareUpdateFormStrings.SwitchImageFailed1;
                case UpdateProcessFailureReason.SwitchImageFailed2: return SoftwareUpdateFormStrings.SwitchImageFailed2;
                case UpdateProcessFailureReason.SwitchImageFailed3: return SoftwareUpdateFormStrings.SwitchImageFailed3;
                case UpdateProcessFailureReason.SwitchImageFailed4: return SoftwareUpdateFormStrings.SwitchImageFailed4;
                case UpdateProcessFailureReason.SwitchImageFailed5: return SoftwareUpdateFormStrings.SwitchImageFailed5;

                // Any value without a case, such as a member added later or an integer cast to the
                // enum, yields the same text as Failed, so the user cannot tell it apart from a
                // plain failure.
                default: return SoftwareUpdateFormStrings.FailedText;
            }
        }

        /// <summary>
        /// failureReason only matters for NotSupported. It defaults to Ok, so callers that have no
        /// failure detail get the bare text.
        /// </summary>
        internal static string GetSupportedStateString(UpdateSupportedState state, UpdateProcessFailureReason failureReason = UpdateProcessFailureReason.Ok)
        {
            switch (state)
            {
                case UpdateSupportedState.Unreachable:         return SoftwareUpdateFormStrings.NotReachable;
                case UpdateSupportedState.LosesConfiguration:  return SoftwareUpdateFormStrings.LosesConfiguration;
                case UpdateSupportedState.NotSupported:         
                    // Ok means there is no extra detail, so the plain NotSupported text is
                    // returned without a suffix.
                    if (failureReason == UpdateProcessFailureReason.Ok)
                    {
                        return SoftwareUpdateFormStrings.NotSupported;
                    }
                    else
                    {
                        // Example: NotSupported with SwitchImageDecryptFailed gives the
                        // NotSupported text, a colon and a space, then the
                        // SwitchImageDecryptFailed text.
                        return $@"{SoftwareUpdateFormStrings.NotSupported}: {GetUpdateProcessFailureReasonString(failureReason)}";
                    }
                case UpdateSupportedState.Supported:            return SoftwareUpdateFormStrings.Yes;
            }

            // A state without a case falls through the switch and is shown by its enum name, or by
            // its number if the value has no named member.
            return state.ToString();
        }
    }
}
