namespace FeatureActiLume
{
    /// <summary>
    /// Parameter names of the ActiLume mode view models. Its resource file is in no folder of this
    /// tree, so each name is given in its plainest form: the name of its entry.
    /// </summary>
    internal static class ParameterResources
    {
        internal static string BackgroundLevel => "BackgroundLevel";
        internal static string CalibratedSetpoint => "CalibratedSetpoint";
        internal static string DaylightOverride => "DaylightOverride";
        internal static string DaylightRegulation => "DaylightRegulation";
        internal static string DaylightRegulationCutoff => "DaylightRegulationCutoff";
        internal static string DaylightRegulationOffset => "DaylightRegulationOffset";
        internal static string DaylightSwitching => "DaylightSwitching";
        internal static string DwellTime => "DwellTime";
        internal static string GraceFading => "GraceFading";
        internal static string GraceTimer => "GraceTimer";
        internal static string GroupBasedLinking => "GroupBasedLinking";
        internal static string GroupBasedLinkingValue => "GroupBasedLinkingValue";
        internal static string GroupData => "GroupData";
        internal static string GroupModeValue => "GroupModeValue";
        internal static string HoldTimer => "HoldTimer";
        internal static string LightStatus => "LightStatus";
        internal static string ModeBasedLinking => "ModeBasedLinking";
        internal static string ModeBasedLinkingValue => "ModeBasedLinkingValue";
        internal static string OccupancyMode => "OccupancyMode";
        internal static string ProlongTimeInfinite => "ProlongTimeInfinite";
        internal static string ProlongTimer => "ProlongTimer";
        internal static string RetentionTime => "RetentionTime";
        internal static string SmartTimer => "SmartTimer";
        internal static string SwitchOnLevel => "SwitchOnLevel";
    }
}
