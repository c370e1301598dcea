/*
 * Keeps a rolling log of activity starts and results as formatted strings, each stamped with the
 * local time in invariant culture. Entries queue up to a fixed limit, and older ones are dropped.
 * A flag then makes TraceLines lead with a clipped marker. ResetTrace empties the queue and clears
 * the flag.
 */
using System;
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;

internal class ActivityTraceBuilder {
    private readonly Queue<string> _activityTrace;
    private bool _clipped;
    /// <summary>
    /// For example, the 101st entry dequeues the oldest one and sets _clipped.
    /// </summary>
    private const int MAX_TRACE_LENGTH = 100;

    public ActivityTraceBuilder() {
        _activityTrace = new( );
        _clipped = false;
    }

    /// <summary>
    /// Builds a new list on each call, so callers cannot change the stored queue.
    /// </summary>
    public List<string> TraceLines {
        get {
            List<string> trace = new( );

            if (_clipped) {
                trace.Add(Strings.ActivityTrace_Clipped);
            }

            trace.AddRange(_activityTrace);
            return trace;
        }
    }

    public void ResetTrace() {
        _activityTrace.Clear();
        _clipped = false;
    }

    public enum ActivityResult {
        Unknown,
        Success,
        Failure,
        Cancel,
        Retry,
        Skip,
        Terminated
    }

    /// <summary>
    /// Maps the result to its text, then formats it with the time and activity id.
    /// </summary>
    public void RecordResult(IActivity activity, ActivityResult result, string activityId) {
        string message;
        switch (result) {
            case ActivityResult.Success:
                message = Strings.ResultType_Success;
                break;
            case ActivityResult.Failure:
                message = Strings.ResultType_Failure;
                break;
            case ActivityResult.Terminated:
                message = Strings.ResultType_Terminated;
                break;
            default:
                message = Strings.ResultType_Cancel;
                break;
        }
        AddTrace(string.Format(Strings.ActivityTrace_Format, GetTime(), activityId, message));
    }

    public void RecordActivityStart(IActivity activity, string activityId) {
        AddTrace(string.Format(Strings.ActivityTrace_Format_Start, GetTime(), activityId));
    }

    /// <summary>
    /// Trims from the front after each enqueue, so the queue never holds more than the limit.
    /// </summary>
    private void AddTrace(string message) {
        _activityTrace.Enqueue(message);
        while (_activityTrace.Count > MAX_TRACE_LENGTH) {
            _activityTrace.Dequeue();
            _clipped = true;
        }
    }

    private string GetTime() {
        return DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
