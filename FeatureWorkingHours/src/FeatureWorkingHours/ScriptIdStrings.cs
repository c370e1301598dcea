namespace FeatureWorkingHours
{
  /// <summary>
  /// Script ids of the working hours plug-in (written anew: no file holds it). No file gives the
  /// ids; each is the name of the script class it selects.
  /// </summary>
  internal static class ScriptIdStrings
  {
    internal const string FeatureWorkingHoursV1 = "WorkingHoursWriter";
    internal const string FeatureWorkingHoursV2 = "WorkingMinutesWriter";
    internal const string FeatureWorkingHoursV3 = "WorkingMinutesBankWriter";
  }
}
