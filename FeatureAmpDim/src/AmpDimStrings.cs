/// <summary>
/// Messages of the AMP DIM feature.
/// </summary>
internal static class AmpDimStrings
{
    internal static string AmpDimTitle => "AMP DIM";

    internal static string AmpStopVoltageMinValue => "The start voltage must be at least the minimum distance above the stop voltage.";

    internal static string StopLevelLess => "The stop level must not be greater than the start level.";
}
