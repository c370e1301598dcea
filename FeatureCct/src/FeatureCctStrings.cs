/// <summary>
/// Messages of the CCT feature.
/// </summary>
internal static class FeatureCctStrings
{
    internal static string DataHandler_Error_InVMWhileSaving => "The CCT settings are invalid and cannot be saved.";
}
