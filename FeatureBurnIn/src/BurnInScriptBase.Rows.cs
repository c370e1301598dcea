using FeatureSet = Utility.FeatureSet;

/// <summary>
/// This class updates the feature data
/// </summary>
internal abstract partial class BurnInScriptBase
{
    /// <summary>
    /// Stores feature's BurnIn enabled setting.
    /// </summary>
    /// <param name="featureEnabled">Whether the feature is currently enabled</param>
    protected void AddBurnInEnabledRow(bool featureEnabled)
    {
        // Each call appends one row holding one value. The owning Set or Reset method has emptied
        // the table before queueing, so rows accumulate only within one request.
        FeatureData[FeatureSet.BurnIn.BurnInEnabled].Rows.Add(featureEnabled);
    }

    /// <summary>
    /// Stores feature's BurnIn level setting.
    /// </summary>
    /// <param name="burnInLevel">The burn in level of a device</param>
    protected void AddBurnInLevelRow(byte burnInLevel)
    {
        // The byte parameter limits stored levels to 0..255. The column itself is typed int.
        FeatureData[FeatureSet.BurnIn.BurnInLevel].Rows.Add(burnInLevel);
    }

    /// <summary>
    /// Stores feature's BurnIn time setting.
    /// </summary>
    /// <param name="burnInTime">The BurnIn time of a device</param>
    protected void AddBurnInTimeRow(int burnInTime)
    {
        // Unlike the level, the time comes in as an int, so nothing here limits it to a byte
        // range.
        FeatureData[FeatureSet.BurnIn.BurnInTime].Rows.Add(burnInTime);
    }

    /// <summary>
    /// Stores feature's Default BurnInTime setting.
    /// </summary>
    /// <param name="defaultTime">Whether the feature is use the default BurnIn time
    /// or user setting</param>
    protected void AddDefaultBurnInTimeRow(bool defaultTime)
    {
        FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Rows.Add(defaultTime);
    }

    /// <summary>
    /// Stores feature's Default BurnInLevel setting.
    /// </summary>
    /// <param name="defaultLevel">Whether the feature is use the default BurnIn Level
    /// or user setting</param>
    protected void AddDefaultBurnInLevelRow(bool defaultLevel)
    {
        FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Rows.Add(defaultLevel);
    }
}
