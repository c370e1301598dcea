/*
 * Holds the parameter key strings for the dynadimmer feature. Each property returns its own name
 * through nameof, so a key's text always matches its property name.
 */
namespace FeatureDynadimmer
{
    public static class DynadimParameters
    {
        /// <summary>
        /// nameof is resolved at compile time, so renaming a property also changes the key string
        /// it returns.
        /// </summary>
        public static string ScheduleTime => nameof(ScheduleTime);
        public static string ScheduleLevel => nameof(ScheduleLevel);
        public static string ScheduleFade => nameof(ScheduleFade);
        public static string ScheduleCct => nameof(ScheduleCct);
        public static string TimeBased => nameof(TimeBased);
        public static string MinDimLevel => nameof(MinDimLevel);
        public static string MidnightOffset => nameof(MidnightOffset);
        public static string Schedule => nameof(Schedule);
        public static string Override => nameof(Override);
        public static string Scene => nameof(Scene);
    }
}
