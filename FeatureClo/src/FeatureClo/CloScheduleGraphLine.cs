namespace FeatureClo
{
    /// <summary>
    /// The line a CLO schedule graph draws: intensity for version 1, current level for later versions.
    /// </summary>
    public enum CloScheduleGraphLine
    {
        CLOIntensity,
        CLOCurrentLevel
    }
}
