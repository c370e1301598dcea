/*
 * Runs a state machine of activities, beginning at the machine's start activity and running each
 * activity on its own STA thread with the machine's culture, or the invariant culture when none is
 * set. When an activity raises Done, the executor asks the machine for the next activity according
 * to the type of purpose reported, until a final activity finishes. Shutdown and Restart store a
 * reason and ask the running activity to terminate. Its Done then leads to the machine's shutdown
 * activity if there is one, otherwise to the end of the chart. Every start goes into a bounded
 * trace and out as a loggable event, and subscribers get Done with the ExecutionDone reason.
 */
using System;
using System.Globalization;
using System.Threading;
using ActivitiesInterface;

namespace ActivitiesExecutor; 

/// <summary>
/// Carries the ExecutionDone value that the executor holds when it raises Done.
/// </summary>
public class ExecutorDoneEventArgs : EventArgs {
    public ExecutorDoneEventArgs(ExecutionDone reason) {
        ExectionDoneReason = reason;
    }

    public ExecutionDone ExectionDoneReason { get; private set; }
}

public abstract partial class Executor {
    private readonly StateMachine _stateMachine;
    private readonly ActivityTraceBuilder _activityTraceBuilder;
    /// <summary>
    /// Set when Shutdown or Restart asks the current activity to terminate, so the next Done from a
    /// non-final activity takes the shutdown path instead of a transition.
    /// </summary>
    private bool _terminating;
    /// <summary>
    /// The activity being run; set to null when the chart ends, which also makes CurrentActivity
    /// null.
    /// </summary>
    private ActivityMetaData _currentActivityMetaData;

    /// <summary>
    /// Rejects a machine without a start activity, so the current metadata is non-null from
    /// construction until the chart ends.
    /// </summary>
    protected Executor(StateMachine machineToExecute) {
        if (machineToExecute.StartActivity is null) {
            throw new ArgumentException(Strings.Executor_StartChart_NoStartActivity);
        }

        _stateMachine = machineToExecute;
        _currentActivityMetaData = _stateMachine.StartActivity;
        _activityTraceBuilder = new();
        _terminating = false;
    }

    /// <summary>
    /// Lines come oldest first, led by the clipped marker when older entries were dropped.
    /// </summary>
    public string ActivityTrace => string.Join(Environment.NewLine, _activityTraceBuilder.TraceLines.ToArray());

    /// <summary>
    /// Set by Shutdown, Restart or the subclass's SetExecutionDoneReason, and handed to Done
    /// subscribers.
    /// </summary>
    protected ExecutionDone ExecutionDone { get; set; }

    protected IActivity CurrentActivity => _currentActivityMetaData?.Activity;

    public event EventHandler<ExecutorDoneEventArgs> Done;
    public event EventHandler<LoggableEventArgs> LoggableEvent;

    /// <summary>
    /// Returns without waiting, because the activity runs on a thread of its own.
    /// </summary>
    public void Start() {
        _activityTraceBuilder.ResetTrace();
        StartCurrentActivity();
    }

    /// <summary>
    /// The reason is stored before Terminate so that OnActivityDone keeps it instead of calling
    /// SetExecutionDoneReason; with no current activity only the reason changes.
    /// </summary>
    public void Shutdown() {
        ExecutionDone = ExecutionDone.Shutdown;
        ShutdownCurrentActivity();
    }

    public void Restart() {
        ExecutionDone = ExecutionDone.Restart;
        ShutdownCurrentActivity();
    }

    protected void InvokeLoggableEvent(string message, LoggableEventArgs.Levels level) {
        if (LoggableEvent != null) {
            LoggableEventArgs e = new(message, DateTime.Now, level);
            LoggableEvent.Invoke(this, e);
        }
    }

    /// <summary>
    /// Handlers are attached before the thread starts, so a Done raised during Run reaches
    /// OnActivityDone.
    /// </summary>
    private void StartCurrentActivity() {
        IActivity activity = CurrentActivity;
        RegisterEvents(activity);
        PerformedLogging(LoggingPurpose.ActivityStarted, string.Format(Strings.Executor_StartChart_Info, CurrentActivity.Name, _currentActivityMetaData.ActivityId), LoggableEventArgs.Levels.Info);

        Thread activityThread = new Thread(RunCurrentActivity) { Name = CurrentActivity.Name };
        activityThread.CurrentCulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture;
        activityThread.CurrentUICulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture;
        activityThread.SetApartmentState(ApartmentState.STA);
        activityThread.Start();
    }

    /// <summary>
    /// Only flags and requests termination; the move to the shutdown path happens when the activity
    /// raises Done.
    /// </summary>
    private void ShutdownCurrentActivity() {
        if (CurrentActivity is not null) {
            _terminating = true;
            CurrentActivity.Terminate();
        }
    }

    /// <summary>
    /// Checks run in order: a final activity ends the chart whatever its purpose, then a pending
    /// termination, then the purpose type picks the transition. For example, a FailurePurpose from
    /// a non-final activity while not terminating leads to Transition(Failure). Handlers are
    /// removed first so further events from the finished activity no longer reach this executor.
    /// </summary>
    private void OnActivityDone(object sender, StateEventArgs activityState) {
        IActivity activity = CurrentActivity;
        UnregisterEvents(activity);
        IMessagePurpose messagePurpose = activityState.Purpose;
        LogActivityEnd(messagePurpose);
        if (_currentActivityMetaData.IsFinalActivity) {
            // Keeps a reason set by Shutdown or Restart; otherwise the subclass decides it.
            if (ExecutionDone != ExecutionDone.Restart && ExecutionDone != ExecutionDone.Shutdown) {
                SetExecutionDoneReason();
            }
            SignalActivityChartEnd();
            return;
        }

        if (_terminating) {
            ShutdownActivityChart();
            return;
        }

        if (activityState.Purpose is SuccessPurpose) {
            Transition(TransitionType.Success);
            return;
        }
        if (activityState.Purpose is BatchSuccessPurpose) {
            Transition(TransitionType.BatchSuccess);
            return;
        }
        if (activityState.Purpose is FailurePurpose) {
            Transition(TransitionType.Failure);
            return;
        }
        if (activityState.Purpose is CancelPurpose) {
            Transition(TransitionType.Cancel);
            return;
        }
        if (activityState.Purpose is SkipPurpose) {
            Transition(TransitionType.Skip);
            return;
        }
        if (activityState.Purpose is RetryPurpose) {
            Transition(TransitionType.Retry);
            return;
        }

        // Reached for a purpose of any other type.
        throw new InvalidOperationException(string.Format(Strings.Executor_StateMachine_DoneEvent_UnknownPurpose, activityState.Purpose));
    }

    /// <summary>
    /// The old activity is kept for the error message because the metadata is replaced. An
    /// ArgumentException from the machine comes back as an InvalidOperationException naming the
    /// type and the activity.
    /// </summary>
    private void Transition(TransitionType type) {
        IActivity currentActivity = CurrentActivity;
        try {
            _currentActivityMetaData = _stateMachine.GetNextActivity(_currentActivityMetaData.ActivityId, type);
        }
        catch (ArgumentException) {
            throw new InvalidOperationException(string.Format(Strings.Executor_StateMachine_DoneEvent_UnknownTransitionType, type, currentActivity.Name));
        }
        StartCurrentActivity();
    }

    /// <summary>
    /// Runs the machine's shutdown activity when it has one; without one the chart ends at once.
    /// </summary>
    private void ShutdownActivityChart() {
        if (_stateMachine.ShutdownActivity is not null) {
            _currentActivityMetaData = _stateMachine.ShutdownActivity;
            StartCurrentActivity();
        }
        else {
            SignalActivityChartEnd();
        }
    }

    private void OnLoggableEvent(object sender, LoggableEventArgs e) {
        SignalLoggableEvent(e);
    }

    private void SignalLoggableEvent(LoggableEventArgs e) {
        if (LoggableEvent is null)
            return;

        LoggableEvent?.Invoke(this, e);
    }

    private void UnregisterEvents(IActivity activity) {
        activity.Done -= OnActivityDone;
        activity.LoggableEvent -= OnLoggableEvent;
    }

    private void RegisterEvents(IActivity activity) {
        activity.Done += OnActivityDone;
        activity.LoggableEvent += OnLoggableEvent;
    }

    /// <summary>
    /// Clearing the metadata makes later Shutdown or Restart calls only set the reason before Done
    /// is raised.
    /// </summary>
    private void SignalActivityChartEnd() {
        _currentActivityMetaData = null;
        OnDone();
    }

    /// <summary>
    /// Subclasses set ExecutionDone here when a final activity finishes without Shutdown or
    /// Restart.
    /// </summary>
    protected abstract void SetExecutionDoneReason();

    private void OnDone() {
        if (Done is null) {
            return;
        }

        Done(this, new ExecutorDoneEventArgs(ExecutionDone));
    }

    /// <summary>
    /// Picks which trace entry PerformedLogging records for the current activity.
    /// </summary>
    private enum LoggingPurpose
    {
        ActivityStarted      = 0,
        ActivityEndedWithSuccess = 1,
        ActivityEndedWithFailure = 2,
        ActivityEndedWithSkip = 3,
        ActivityEndedWithRetry = 4,
        ActivityEndedWithCancel = 5,
        ActivityTerminated = 6
    }

    /// <summary>
    /// Subscribers get the message before the trace entry is written, so an unknown value throws
    /// only after the message has gone out.
    /// </summary>
    private void PerformedLogging(LoggingPurpose loggingPurpose, string message, LoggableEventArgs.Levels level) {
        InvokeLoggableEvent(message, level);

        switch (loggingPurpose) {
            case LoggingPurpose.ActivityStarted:
                _activityTraceBuilder.RecordActivityStart(CurrentActivity, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityEndedWithSuccess:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Success, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityEndedWithFailure:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Failure, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityEndedWithCancel:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Cancel, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityEndedWithSkip:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Skip, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityEndedWithRetry:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Retry, _currentActivityMetaData.ActivityId);
                return;
            case LoggingPurpose.ActivityTerminated:
                _activityTraceBuilder.RecordResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Terminated, _currentActivityMetaData.ActivityId);
                return;
            default:
                throw new ArgumentException(Strings.Executor_PerformedLogging_BadLogOption);
        }
    }

    /// <summary>
    /// Thread entry point; the activity ends by raising Done, which drives the next step.
    /// </summary>
    private void RunCurrentActivity() {
        CurrentActivity.Run();
    }
}
