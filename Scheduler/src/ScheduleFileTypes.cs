namespace Scheduler
{
    /// <summary>
    /// The kind of schedule file a workflow runs: the main schedule or the background one.
    /// </summary>
    public enum ScheduleFileTypes
    {
        Main,
        Background
    }
}
