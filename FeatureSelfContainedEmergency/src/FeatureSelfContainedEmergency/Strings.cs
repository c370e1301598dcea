namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Texts of the self-contained emergency feature. The part ships no resource file for them, so
    /// each text is the one its name gives.
    /// </summary>
    internal static class Strings
    {
        internal static string DurationTestAcceptTimeIncorrectForAustralia => "Duration test accept time incorrect for Australia";

        internal static string BatteryCapacityAndTypeAreNotConsistent => "Battery capacity and type are not consistent";

        internal static string EmergencyFunctionTestModeValueShouldBeAutomatic => "Emergency function test mode value should be automatic";

        internal static string DurationTestIntervalShouldBeFixedMode => "Duration test interval should be fixed mode";
    }
}
