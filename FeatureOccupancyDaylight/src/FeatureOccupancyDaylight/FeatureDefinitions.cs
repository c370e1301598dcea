namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Script ids of the occupancy/daylight feature. No file gives their text; each is its own
    /// name (see the README's "Values that no file gives").
    /// </summary>
    internal static class FeatureDefinitions
    {
        internal const string OccupancyDaylightAssignedOperationModeScript = "OccupancyDaylightAssignedOperationModeScript";
        internal const string OccupancyDaylightSetOccupancyModeAndEcoLevelScript = "OccupancyDaylightSetOccupancyModeAndEcoLevelScript";
    }
}
