namespace ActivitiesExecutor;

/// <summary>
/// The outcome of a step that selects its next step, one per purpose the step can report.
/// </summary>
public enum TransitionType {
    Success,
    BatchSuccess,
    Failure,
    Cancel,
    Skip,
    Retry
}
