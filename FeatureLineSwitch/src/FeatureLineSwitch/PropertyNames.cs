namespace FeatureLineSwitch
{
    /// <summary>
    /// Names of the line-switch properties, used as the parameter keys of the view model; each
    /// name reads as its own member name.
    /// </summary>
    internal static class PropertyNames
    {
        internal static string LineSwitchLowVoltageLevel => nameof(LineSwitchLowVoltageLevel);
        internal static string LineSwitchHighVoltageLevel => nameof(LineSwitchHighVoltageLevel);
        internal static string LineSwitchMinDimLevel => nameof(LineSwitchMinDimLevel);
        internal static string LineSwitchFadeOnTime => nameof(LineSwitchFadeOnTime);
        internal static string LineSwitchFadeOffTime => nameof(LineSwitchFadeOffTime);
        internal static string LineSwitchSwitchOffDelayTime => nameof(LineSwitchSwitchOffDelayTime);
        internal static string LineSwitchLevelTwoSwitchOffDelayTime => nameof(LineSwitchLevelTwoSwitchOffDelayTime);
        internal static string LineSwitchLevelTwo => nameof(LineSwitchLevelTwo);
        internal static string LineSwitchLevelTwoEnabled => nameof(LineSwitchLevelTwoEnabled);
    }
}
