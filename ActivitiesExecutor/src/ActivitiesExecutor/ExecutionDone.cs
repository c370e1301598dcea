namespace ActivitiesExecutor;

/// <summary>
/// Why a chart ended, passed on in ExecutorDoneEventArgs. None is the value while no reason has
/// been set.
/// </summary>
public enum ExecutionDone {
    None,
    Identify,
    Stop,
    Restart,
    Shutdown,
    PreInitializeDoneSuccess,
    PreSingleShotDoneSuccess,
    SingleShotDoneSuccess
}
