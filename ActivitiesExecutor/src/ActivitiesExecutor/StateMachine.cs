using System;
using System.Collections.Generic;
using System.Globalization;

namespace ActivitiesExecutor;

/// <summary>
/// The chart an Executor runs: steps by id, each with its Transition, the start step, the final
/// steps and the step that runs on shutdown.
/// </summary>
public class StateMachine {
    private readonly Dictionary<string, Transition> _transitions = new();

    public string StartActivityId { get; set; }
    public string ShutdownActivityId { get; set; }
    public List<string> FinalActivitiesIds { get; set; } = new();

    /// <summary>
    /// Culture of the threads the steps run on; null means the invariant culture.
    /// </summary>
    public CultureInfo CurrentCultureInfo { get; set; }

    /// <summary>
    /// Null when StartActivityId names no step of this chart.
    /// </summary>
    public ActivityMetaData StartActivity => FindActivity(StartActivityId);

    /// <summary>
    /// Null when the chart has no shutdown step.
    /// </summary>
    public ActivityMetaData ShutdownActivity => FindActivity(ShutdownActivityId);

    public void AddTransition(string activityId, Transition transition) {
        _transitions.Add(activityId, transition);
    }

    /// <summary>
    /// Points the given outcome of a step at another step.
    /// </summary>
    public void ModifyTransition(string activityId, TransitionType type, string nextActivityId) {
        _transitions[activityId].SetNext(type, nextActivityId);
    }

    /// <summary>
    /// Transitions that lead to the removed step are left as they are; callers reroute them.
    /// </summary>
    public void RemoveActivity(string activityId) {
        _transitions.Remove(activityId);
    }

    /// <summary>
    /// Throws ArgumentException when the step has no next step for this outcome, or the next id
    /// names no step of this chart.
    /// </summary>
    public ActivityMetaData GetNextActivity(string activityId, TransitionType type) {
        string nextActivityId = _transitions.TryGetValue(activityId, out Transition transition) ? transition.GetNext(type) : null;
        ActivityMetaData next = FindActivity(nextActivityId);
        if (next is null) {
            throw new ArgumentException(string.Format(Strings.StateMachine_GetNextActivity_NoTransition, type, activityId));
        }
        return next;
    }

    private ActivityMetaData FindActivity(string activityId) {
        if (activityId is null || !_transitions.TryGetValue(activityId, out Transition transition)) {
            return null;
        }
        return new ActivityMetaData(activityId, transition.Activity, FinalActivitiesIds?.Contains(activityId) == true);
    }
}
