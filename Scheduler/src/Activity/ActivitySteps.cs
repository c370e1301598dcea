namespace Scheduler.Activity
{
    // The steps the activities report with SetCurrentStep, by name.

    public enum CheckScheduleFileActivityStep
    {
        CheckScheduleFile,
        CheckMainScheduleFile,
        CheckBackgroundScheduleFile
    }

    public enum SchedulerActivityStep
    {
        CheckSchedulerFile,
        StartSchedule,
        ExecuteSchedule,
        WaitFalseResult
    }
}
