namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Why a device failed its update. The status byte a device reports is cast to this type, so
    /// Ok is the status 0 (no failure) and PacketsMissing the status 42 the update status gives
    /// for missing packets.
    /// </summary>
    public enum UpdateProcessFailureReason
    {
        Ok = 0,
        Unknown,
        Failed,
        FlashIoFailure,

        VerifyUuIdMismatch,
        VerifyHwVersionMismatch,
        VerifySwVersionTooLow,
        VerifySwVersionIsEqual,

        TransferFilePacketsOutOfRange,
        TransferFileInvalidMode,
        TransferFileFailed1,
        TransferFileFailed2,
        TransferFileFailed3,
        TransferFileFailed4,
        TransferFileFailed5,
        TransferFilePacketFileIdMismatch,
        TransferFilePacketFileNumberMismatch,
        TransferPacketCrcNok,
        TransferPacketFailed1,
        TransferPacketFailed2,
        TransferPacketFailed3,
        TransferPacketFailed4,
        TransferPacketFailed5,

        SwitchImageFileIdMismatch,
        SwitchImageFileTransferIncomplete,
        SwitchImageAuthenticationFailed,
        SwitchImageDecryptFailed,
        SwitchImageImageUuIdMismatch,
        SwitchImageHwVersionMismatch,
        SwitchImageSwVersionTooLow,
        SwitchImageSwVersionIsEqual,
        SwitchImageFailed1,
        SwitchImageFailed2,
        SwitchImageFailed3,
        SwitchImageFailed4,
        SwitchImageFailed5,

        PacketsMissing = 42,

        None,
        ApplicationLayerError,
        FailedPacketIdsReceieved,
        InvalidCommandMode
    }
}
