/*
 * Turns software-update enum values into display text taken from SoftwareUpdateStrings.
 * GetUpdateProcessFailureReasonString maps each listed failure reason to one string, falling back
 * to the generic failure text. GetSupportedStateString maps an update-supported state to text and,
 * for NotSupported, appends the failure reason's text via the first method. Both are pure lookups
 * with no state.
 */
using FeaturesHandler.SoftwareUpdate;

namespace MultiOne.Forms.SoftwareUpdate
{
    static class SoftwareUpdateEnumsToString
    {
        internal static string GetUpdateProcessFailureReasonString(UpdateProcessFailureReason reason)
        {
            // Each case returns a fixed string and no case falls through, so the order of cases
            // does not matter.
            switch (reason)
            {
                // These three cases use differently named strings: UnknownReason gives Unknown,
                // FailedNoReason gives FailedText and Success gives OkText.
                case UpdateProcessFailureReason.UnknownReason:
                    return SoftwareUpdateStrings.Unknown;
                case UpdateProcessFailureReason.FailedNoReason:
                    return SoftwareUpdateStrings.FailedText;
                case UpdateProcessFailureReason.Success:
                    return SoftwareUpdateStrings.OkText;

                // From here on each reason returns the SoftwareUpdateStrings member with the same
                // name as the enum value.
                case UpdateProcessFailureReason.FlashIoFailure:
                    return SoftwareUpdateStrings.FlashIoFailure;
                case UpdateProcessFailureReason.VerifyUuIdMismatch:
                    return SoftwareUpdateStrings.VerifyUuIdMismatch;
                case UpdateProcessFailureReason.VerifyHwVersionMismatch:
                    return SoftwareUpdateStrings.VerifyHwVersionMismatch;
                case UpdateProcessFailureReason.VerifySwVersionTooLow:
                    return SoftwareUpdateStrings.VerifySwVersionTooLow;
                case UpdateProcessFailureReason.VerifySwVersionIsEqual:
                    return SoftwareUpdateStrings.VerifySwVersionIsEqual;

                // The numbered TransferFileFailed and TransferPacketFailed values each map to
                // their own numbered string, so the numbers stay distinguishable in the text.
                case UpdateProcessFailureReason.TransferFilePacketsOutOfRange:
                    return SoftwareUpdateStrings.TransferFilePacketsOutOfRange;
                case UpdateProcessFailureReason.TransferFileInvalidMode:
                    return SoftwareUpdateStrings.TransferFileInvalidMode;
                case UpdateProcessFailureReason.TransferFileFailed1:
                    return SoftwareUpdateStrings.TransferFileFailed1;
                case UpdateProcessFailureReason.TransferFileFailed2:
                    return SoftwareUpdateStrings.TransferFileFailed2;
                case UpdateProcessFailureReason.TransferFileFailed3:
                    return SoftwareUpdateStrings.TransferFileFailed3;
                case UpdateProcessFailureReason.TransferFileFailed4:
                    return SoftwareUpdateStrings.TransferFileFailed4;
                case UpdateProcessFailureReason.TransferFileFailed5:
                    return SoftwareUpdateStrings.TransferFileFailed5;
                case UpdateProcessFailureReason.TransferFilePacketFileIdMismatch:
                    return SoftwareUpdateStrings.TransferFilePacketFileIdMismatch;
                case UpdateProcessFailureReason.TransferFilePacketFileNumberMismatch:
                    return SoftwareUpdateStrings.TransferFilePacketFileNumberMismatch;
                case UpdateProcessFailureReason.TransferPacketCrcNok:
                    return SoftwareUpdateStrings.TransferPacketCrcNok;
                case UpdateProcessFailureReason.TransferPacketFailed1:
                    return SoftwareUpdateStrings.TransferPacketFailed1;
                case UpdateProcessFailureReason.TransferPacketFailed2:
                    return SoftwareUpdateStrings.TransferPacketFailed2;
                case UpdateProcessFailureReason.TransferPacketFailed3:
                    return SoftwareUpdateStrings.TransferPacketFailed3;
                case UpdateProcessFailureReason.TransferPacketFailed4:
                    return SoftwareUpdateStrings.TransferPacketFailed4;
                case UpdateProcessFailureReason.TransferPacketFailed5:
                    return SoftwareUpdateStrings.TransferPacketFailed5;
                
                // Switch-image reasons, again one string per value with matching names.
                case UpdateProcessFailureReason.SwitchImageFileIdMismatch:
                    return SoftwareUpdateStrings.SwitchImageFileIdMismatch;
                case UpdateProcessFailureReason.SwitchImageFileTransferIncomplete:
                    return SoftwareUpdateStrings.SwitchImageFileTransferIncomplete;
                case UpdateProcessFailureReason.SwitchImageAuthenticationFailed:
                    return SoftwareUpdateStrings.SwitchImageAuthenticationFailed;
                case UpdateProcessFailureReason.SwitchImageDecryptFailed:
                    return SoftwareUpdateStrings.SwitchImageDecryptFailed;
                case UpdateProcessFailureReason.SwitchImageImageUuIdMismatch:
                    return SoftwareUpdateStrings.SwitchImageImageUuIdMismatch;
                case UpdateProcessFailureReason.SwitchImageHwVersionMismatch:
                    return SoftwareUpdateStrings.SwitchImageHwVersionMismatch;
                case UpdateProcessFailureReason.SwitchImageSwVersionTooLow:
                    return SoftwareUpdateStrings.SwitchImageSwVersionTooLow;
                case UpdateProcessFailureReason.SwitchImageSwVersionIsEqual:
                    return SoftwareUpdateStrings.SwitchImageSwVersionIsEqual;
                case UpdateProcessFailureReason.SwitchImageFailed1:
                    return SoftwareUpdateStrings.SwitchImageFailed1;
                case UpdateProcessFailureReason.SwitchImageFailed2:
                    return SoftwareUpdateStrings.SwitchImageFailed2;
                case UpdateProcessFailureReason.SwitchImageFailed3:
                    return SoftwareUpdateStrings.SwitchImageFailed3;
                case UpdateProcessFailureReason.SwitchImageFailed4:
                    return SoftwareUpdateStrings.SwitchImageFailed4;
                case UpdateProcessFailureReason.SwitchImageFailed5:
                    return SoftwareUpdateStrings.SwitchImageFailed5;


                // Any value without a case, including one added to the enum later, shows the same
                // text as FailedNoReason.
                default:
                    return SoftwareUpdateStrings.FailedText;

            }
        }

        /// <summary>
        /// failureReason only matters when state is NotSupported; every other state ignores it.
        /// </summary>
        internal static string GetSupportedStateString(UpdateSupportedState state,UpdateProcessFailureReason failureReason)
        {
            switch (state)
            {
                case UpdateSupportedState.NotReachable:
                    return SoftwareUpdateStrings.NotReachable;
                case UpdateSupportedState.ConfigurationLost:
                    return SoftwareUpdateStrings.LosesConfiguration;
                case UpdateSupportedState.NotSupported:
                    // Success here means no reason to report, so the plain text is returned
                    // without a suffix.
                    if (failureReason != UpdateProcessFailureReason.Success)
                    {
                        // For example (NotSupported, FlashIoFailure) gives the NotSupported text,
                        // a colon and a space, then the FlashIoFailure text; an unlisted reason
                        // adds FailedText.
                        return string.Format("{0}: {1}", 
                            SoftwareUpdateStrings.NotSupported,
                            SoftwareUpdateEnumsToString.GetUpdateProcessFailureReasonString(failureReason));
                    }
                    else
                    {
                        return SoftwareUpdateStrings.NotSupported;
                    }
                case UpdateSupportedState.Yes:
                    return SoftwareUpdateStrings.Yes;
                // A state without a case shows its enum member name, or its number if the value is
                // not a defined member, instead of a translated string.
                default:
                    return state.ToString();
            }
        }

    }
}
