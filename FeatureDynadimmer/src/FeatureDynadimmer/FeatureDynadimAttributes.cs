namespace FeatureDynadimmer
{
    /// <summary>
    /// Column names of the tables the Dynadim scripts fill. They are the names the data handler
    /// reads the rows back by; the configuration-valid flag of a scene row is read as
    /// ScheduleCctPower.
    /// </summary>
    internal static class FeatureDynadimAttributes
    {
        public const string Fade = "FadeTime";
        public const string DimLevel = "Power";
        public const string SceneHour = "Hours";
        public const string SceneMinute = "Minutes";
        public const string ConfigurationValid = "ScheduleCctPower";
        public const string MinDimLevel = "MinDimLevel";
        public const string NumberOfScenes = "NumberOfScenes";
        public const string MidnightLine = "MidnightLine";
    }
}
