namespace Scheduler
{
    // The strings the schedule code reads that the generated SchedulerResources class lacks.
    internal partial class SchedulerResources
    {
        internal static string CHK_SCHEDULER_ACTIVITY_NAME => ResourceManager.GetString("CHK_SCHEDULER_ACTIVITY_NAME", resourceCulture);

        internal static string SCHEDULE_VERSION_NOT_SUPPORTED => ResourceManager.GetString("SCHEDULE_VERSION_NOT_SUPPORTED", resourceCulture);

        internal static string SCHEDULEITEM_NULL_EXCEPTION => ResourceManager.GetString("SCHEDULEITEM_NULL_EXCEPTION", resourceCulture);

        internal static string FOR_LOOP_BEGIN_NOT_FOUND => ResourceManager.GetString("FOR_LOOP_BEGIN_NOT_FOUND", resourceCulture);

        internal static string FOR_LOOP_END_NOT_FOUND => ResourceManager.GetString("FOR_LOOP_END_NOT_FOUND", resourceCulture);

        internal static string rq => ResourceManager.GetString("rq", resourceCulture);

        internal static string rr => ResourceManager.GetString("rr", resourceCulture);

        internal static string rs => ResourceManager.GetString("rs", resourceCulture);

        internal static string rt => ResourceManager.GetString("rt", resourceCulture);
    }
}
