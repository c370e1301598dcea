namespace Utility
{
    /// <summary>
    /// The kind of a feature: which screen shows it and how it is read, written and saved.
    /// </summary>
    public enum FeatureType
    {
        Normal,
        Custom,
        Diagnostics,
        Test,
        INSTALLER_FEATURE,
        CONFIGURATION_FEATURE,
        Dynadimmer,
        High,
        Low,
        Interval,
        Save,
        Load,
        Unique,
        Development
    }
}
