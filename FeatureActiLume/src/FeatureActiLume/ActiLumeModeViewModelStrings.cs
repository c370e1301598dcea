namespace FeatureActiLume
{
    /// <summary>
    /// Texts of the ActiLume mode view model. Its resource file is in no folder of this tree, so each
    /// text is given in its plainest form: the name of its entry (with the placeholders callers format).
    /// </summary>
    internal static class ActiLumeModeViewModelStrings
    {
        internal static string GroupBasedLinkingDescription => "GroupBasedLinkingDescription";
        internal static string GroupDataDescription => "GroupDataDescription";
        internal static string LightingFeatureGroupNumber => "Group {0}";
        internal static string LightingFeatureModeNumber => "Mode {0}";
        internal static string ModeBasedLinkingDescription => "ModeBasedLinkingDescription";
    }
}
