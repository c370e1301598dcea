namespace SoftwareUpdateInterface
{
    /// <summary>
    /// The step the executor has reached; the data handlers choose their read or write by it.
    /// The first group is the ArtNet page and file path, the second the DALI file path.
    /// </summary>
    public enum SoftwareUpdateState
    {
        InitializeUpdateProcess,
        PreUpdate,
        UpdateCurrentPart,
        UpdatePages,
        WaitForFinalCheck,
        FinalizeUpdateProcess,
        WaitForRestart,
        CheckForNextDevice,

        UpdateFlashMode,
        Loading,
        Transferring,
        LoadingSwitching,
        Switching,

        CheckingDevice,
        CopyingFile,
        DeviceSelected,
        FirmwareUpdateInProgress,
        InitialingUpdateDevices,
        PreparingUpdate,
        ReadingFirmwareUpdateId,
        SendingCommand,
        SetVersion,
        SoftwareUpdateInitilizationFailed,
        UpdateInProgress,
        UpdatePreparedForCurrentDevice,
        UpdateSelected,
        UpdateSent,
        UpdatingPage,
        UuidPrepareStarting
    }
}
