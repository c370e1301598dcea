namespace SoftwareUpdateInterface
{
    /// <summary>
    /// The phase an executor is in; it goes out with each progress report. Idle and Finished
    /// mean no update is running.
    /// </summary>
    public enum HandlerState
    {
        Unknown,
        Idle,
        RestartingApp,
        VerifyRestartApp,
        WritingPagesBlock,
        VerifyPagesBlock,
        VerifyingVersion,
        TransferingFile,
        TransferingPackets,
        VerifyingPackets,
        SwitchingToNewImage,
        Finished,

        Initial,
        Handling,
        WaitingForResponse,
        ProcessFlashing,
        Verify,
        DoneWriting,
        DoneUpdating,
        UpdateFileCopy,
        SwitchToApplication,
        UpdateDaliBallastSuccessful
    }
}
