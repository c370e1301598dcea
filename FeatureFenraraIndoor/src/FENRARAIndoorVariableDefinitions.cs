/// <summary>
/// Column names of the older FENRARA indoor files that FeatureDataConverter reads. No file gives
/// their text; each is its own name (see the README's "Values that no file gives").
/// </summary>
internal static class FENRARAIndoorVariableDefinitions
{
    internal const string MinimumIntensityPower = "MinimumIntensityPower";
    internal const string MaximumIntensityRequestId = "MaximumIntensityRequestId";
    internal const string MaximumIntensityReportId = "MaximumIntensityReportId";
    internal const string MaximumIntensityDeviceId = "MaximumIntensityDeviceId";
    internal const string MaximumIntensityCoreModelId = "MaximumIntensityCoreModelId";
    internal const string DeviceNumber = "DeviceNumber";
    internal const string EmergencyFeedback = "EmergencyFeedback";
    internal const string LedLightEnginesEnabled = "LedLightEnginesEnabled";
}
