namespace FeatureActiLume
{
    /// <summary>
    /// Texts of the ActiLume view models. Its resource file is in no folder of this tree, so each
    /// text is given in its plainest form: the name of its entry (with the placeholders callers format).
    /// </summary>
    internal static class FeatureActiLumeStrings
    {
        internal static string ActiLumeWiredSceneViewModelData_DefaultGroupNameText => "ActiLumeWiredSceneViewModelData_DefaultGroupNameText";
        internal static string DaylightOverride => "DaylightOverride";
        internal static string EnableDaylight => "EnableDaylight";
        internal static string EnvironmentalManagement => "EnvironmentalManagement";
        internal static string Parameter_ToString_FormattedValue => "{0}: {1}";
        internal static string SceneGroup => "SceneGroup";
    }
}
