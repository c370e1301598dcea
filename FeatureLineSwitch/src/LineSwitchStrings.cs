using FeatureGenerics;
using Utility;

/// <summary>
/// Names used by the line-switch script: the two columns of the Values table (high level first,
/// then low level, as the data handler reads them) and the texts of its range checks.
/// </summary>
internal static class LineSwitchStrings
{
    internal static string ACTIVELEVEL => FeatureSet.LineSwitch.HighVoltageLevel;
    internal static string INACTIVELEVEL => FeatureSet.LineSwitch.LowVoltageLevel;
    internal static string HIGHVOLTLEVEL => FeatureSet.LineSwitch.HighVoltageLevel;
    internal static string LOWVOLTLEVEL => FeatureSet.LineSwitch.LowVoltageLevel;
    internal static string BOUNDARIES => string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, 0, ConstantLookup.oi(5));
}
