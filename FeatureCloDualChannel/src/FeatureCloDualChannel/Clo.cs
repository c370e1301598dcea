namespace FeatureCloDualChannel
{
    /// <summary>
    /// Column names of the channel schedule tables; CloDualChannelDataHandler reads the columns
    /// "WorkingHours" and "DimLevel".
    /// </summary>
    internal static class Clo
    {
        public static string StrHrs => "WorkingHour";

        public static string StrDimLevel => "DimLevel";
    }
}
