namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Where a device stands in the update run: waiting for its turn, finished, failed or aborted.
    /// </summary>
    public enum UpdateProcessState
    {
        Waiting,
        Finished,
        Failed,
        Aborted,

        Pending,
        InProgress,
        Cancelled
    }
}
