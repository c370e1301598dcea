namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Texts the part uses that its resource file does not hold; each text is the one its name
    /// gives.
    /// </summary>
    internal partial class Strings
    {
        internal static string StartDimTemperatureWarning => "Start dim temperature warning";

        internal static string MinimumDistanceShouldBe => "Minimum distance should be";

        internal static string UnitCelcius => "°C";

        internal static string TempBelowTurnOff => "Temperature below turn off";

        internal static string FENRARAOutdoorParameter_Resistance => "Resistance";

        internal static string FENRARAOutdoorParameter_TempStartDim => "Temperature start dim";

        internal static string FENRARAOutdoorParameter_TempStopDim => "Temperature stop dim";

        internal static string FENRARAOutdoorParameter_Schedule => "Schedule";

        internal static string FENRARAOutdoorParameter_DimLevel => "Dim level";
    }
}
