namespace FeatureBriretec
{
    /// <summary>
    /// Texts of the BRIRETEC feature. The part ships no resource file for them, so each text is
    /// the one its name gives.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Warning of FeatureValidation when the PWM period or width does not match the BRIRETEC value.
        /// </summary>
        internal static string BriretecValueEqualToPwmPeriod => "The BRIRETEC value does not match the PWM period and width of the device.";
    }
}
