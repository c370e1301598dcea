namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// ActiLume General Strings
    /// </summary>
    internal static class ActiLumeStringsGeneral
    {
        /// <summary>
        /// Mode Group Name
        /// </summary>
        public static string ModeGroupName => "Modes";

        /// <summary>
        /// Occupancy Mode Name
        /// </summary>
        public static string OccupancyModeName => "Occupancy Mode";
    }
}
