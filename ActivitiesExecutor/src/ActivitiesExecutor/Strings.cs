namespace ActivitiesExecutor;

/// <summary>
/// Texts of the executor's log, trace and exception messages.
/// </summary>
internal static class Strings {
    internal const string ActivityTrace_Clipped = "(older trace lines were dropped)";
    /// <summary>{0} time, {1} activity id, {2} result.</summary>
    internal const string ActivityTrace_Format = "{0} {1}: {2}";
    /// <summary>{0} time, {1} activity id.</summary>
    internal const string ActivityTrace_Format_Start = "{0} {1}: Started";
    internal const string ResultType_Success = "Success";
    internal const string ResultType_Failure = "Failure";
    internal const string ResultType_Cancel = "Cancel";
    internal const string ResultType_Terminated = "Terminated";
    internal const string Executor_StartChart_NoStartActivity = "The state machine has no start activity.";
    /// <summary>{0} activity name, {1} activity id.</summary>
    internal const string Executor_StartChart_Info = "Activity {0} ({1}) started.";
    /// <summary>{0} activity name, {1} activity id, {2} purpose.</summary>
    internal const string Executor_ActivityEnd_Info = "Activity {0} ({1}) ended with {2}.";
    internal const string Executor_StateMachine_DoneEvent_UnknownPurpose = "Activity reported an unknown purpose: {0}.";
    /// <summary>{0} transition type, {1} activity name.</summary>
    internal const string Executor_StateMachine_DoneEvent_UnknownTransitionType = "No {0} transition after activity {1}.";
    internal const string Executor_PerformedLogging_BadLogOption = "Unknown logging purpose.";
    /// <summary>{0} transition type, {1} activity id.</summary>
    internal const string StateMachine_GetNextActivity_NoTransition = "No {0} transition from activity {1}.";
}
