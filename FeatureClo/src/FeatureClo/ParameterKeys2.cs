namespace FeatureClo
{
    /// <summary>
    /// Keys of the two values of a CLO scene; each key is its own name.
    /// </summary>
    internal static class ParameterKeys2
    {
        public static string WorkingHoursKey => "WorkingHoursKey";

        public static string DimLevelKey => "DimLevelKey";
    }
}
