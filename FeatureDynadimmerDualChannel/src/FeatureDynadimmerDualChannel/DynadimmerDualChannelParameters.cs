// ReSharper disable once CheckNamespace
namespace FeatureDynadimmerDualChannel
{
    /// <summary>
    /// Holds the parameter key strings for this feature; each property returns a literal equal to
    /// its own name, so the keys stay fixed, and each read yields the same string without any
    /// stored field.
    /// </summary>
    public static class DynadimmerDualChannelParameters
	{
		public static string ScheduleTime => "ScheduleTime";
		public static string ScheduleLevel => "ScheduleLevel";
		public static string ScheduleFade => "ScheduleFade";
		public static string TimeBased => "TimeBased";
		public static string MinDimLevel => "MinDimLevel";
		public static string MidnightOffset => "MidnightOffset";
		public static string ChannelOneSchedule => "ChannelOneSchedule";
		public static string ChannelTwoSchedule => "ChannelTwoSchedule";
		public static string Override => "Override";
		public static string ChannelOneScene => "ChannelOneScene";
		public static string ChannelTwoScene => "ChannelTwoScene";
	}
}
