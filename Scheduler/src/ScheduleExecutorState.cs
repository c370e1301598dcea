namespace Scheduler
{
    public enum ScheduleExecutorState
    {
        Stopped,
        Running,
        Paused
    }
}
