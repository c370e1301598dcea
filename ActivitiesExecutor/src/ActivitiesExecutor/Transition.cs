using System.Collections.Generic;
using ActivitiesInterface;

namespace ActivitiesExecutor;

/// <summary>
/// A step of a chart and the id of the step to run next for each outcome. An outcome without an
/// id has no next step.
/// </summary>
public class Transition {
    private readonly Dictionary<TransitionType, string> _nextActivityIds = new();

    public Transition(IActivity activity) {
        Activity = activity;
    }

    public IActivity Activity { get; }

    public string OnSuccess { get => GetNext(TransitionType.Success); set => SetNext(TransitionType.Success, value); }
    public string OnBatchSuccess { get => GetNext(TransitionType.BatchSuccess); set => SetNext(TransitionType.BatchSuccess, value); }
    public string OnFailure { get => GetNext(TransitionType.Failure); set => SetNext(TransitionType.Failure, value); }
    public string OnCancel { get => GetNext(TransitionType.Cancel); set => SetNext(TransitionType.Cancel, value); }
    public string OnSkip { get => GetNext(TransitionType.Skip); set => SetNext(TransitionType.Skip, value); }
    public string OnRetry { get => GetNext(TransitionType.Retry); set => SetNext(TransitionType.Retry, value); }

    internal string GetNext(TransitionType type) {
        return _nextActivityIds.TryGetValue(type, out string id) ? id : null;
    }

    internal void SetNext(TransitionType type, string activityId) {
        _nextActivityIds[type] = activityId;
    }
}
