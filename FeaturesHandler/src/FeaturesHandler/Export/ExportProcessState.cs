namespace FeaturesHandler.Export
{
    /// <summary>
    /// Where a device is in an export run.
    /// </summary>
    public enum ExportProcessState
    {
        Ready,
        NotYetStarted,
        Waiting,
        StartScanning,
        InProgress,
        Done,
        Finished,
        Error,
        Failed,
        Stopped
    }
}
