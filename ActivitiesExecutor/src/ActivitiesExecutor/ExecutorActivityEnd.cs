using ActivitiesInterface;

namespace ActivitiesExecutor;

public abstract partial class Executor {
    /// <summary>
    /// Logs and traces how the current step ended. A failure is logged as an error, any other
    /// outcome as info; an unknown purpose is not logged, OnActivityDone rejects it.
    /// </summary>
    private void LogActivityEnd(IMessagePurpose purpose) {
        LoggingPurpose loggingPurpose;
        LoggableEventArgs.Levels level = LoggableEventArgs.Levels.Info;
        switch (purpose) {
            case SuccessPurpose:
            case BatchSuccessPurpose:
                loggingPurpose = LoggingPurpose.ActivityEndedWithSuccess;
                break;
            case FailurePurpose:
                loggingPurpose = LoggingPurpose.ActivityEndedWithFailure;
                level = LoggableEventArgs.Levels.Error;
                break;
            case SkipPurpose:
                loggingPurpose = LoggingPurpose.ActivityEndedWithSkip;
                break;
            case RetryPurpose:
                loggingPurpose = LoggingPurpose.ActivityEndedWithRetry;
                break;
            case CancelPurpose:
                loggingPurpose = LoggingPurpose.ActivityEndedWithCancel;
                break;
            case TerminatedPurpose:
                loggingPurpose = LoggingPurpose.ActivityTerminated;
                break;
            default:
                return;
        }
        PerformedLogging(loggingPurpose, string.Format(Strings.Executor_ActivityEnd_Info, CurrentActivity.Name, _currentActivityMetaData.ActivityId, purpose.GetType().Name), level);
    }
}
