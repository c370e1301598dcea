using ActivitiesInterface;

namespace ActivitiesExecutor;

/// <summary>
/// A step of a chart as the Executor sees it: its id, the activity and whether the chart ends
/// after it.
/// </summary>
public class ActivityMetaData {
    public ActivityMetaData(string activityId, IActivity activity, bool isFinalActivity) {
        ActivityId = activityId;
        Activity = activity;
        IsFinalActivity = isFinalActivity;
    }

    public string ActivityId { get; }
    public IActivity Activity { get; }
    public bool IsFinalActivity { get; }
}
