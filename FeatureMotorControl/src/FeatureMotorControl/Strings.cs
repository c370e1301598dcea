namespace FeatureMotorControl
{
    /// <summary>
    /// Texts of the motor control part. The part ships no resource file for them, so each text is
    /// the one its name gives; the short names (data table columns, speed units) read as themselves.
    /// </summary>
    internal static class Strings
    {
        internal static string MinTiltRangeInvaid => "Min tilt range is invalid";

        internal static string MaxTiltRangeInvaid => "Max tilt range is invalid";

        internal static string MinTiltSpeedInvaid => "Min tilt speed is invalid";

        internal static string MaxTiltSpeedInvaid => "Max tilt speed is invalid";

        internal static string CurrentTiltSpeedInvaid => "Current tilt speed is invalid";

        internal static string MinPanRangeInvaid => "Min pan range is invalid";

        internal static string MaxPanRangeInvaid => "Max pan range is invalid";

        internal static string MinPanSpeedInvaid => "Min pan speed is invalid";

        internal static string MaxPanSpeedInvaid => "Max pan speed is invalid";

        internal static string CurrentPanSpeedInvaid => "Current pan speed is invalid";

        internal static string MinZoomRangeInvaid => "Min zoom range is invalid";

        internal static string MaxZoomRangeInvaid => "Max zoom range is invalid";

        internal static string MinZoomSpeedInvaid => "Min zoom speed is invalid";

        internal static string MaxZoomSpeedInvaid => "Max zoom speed is invalid";

        internal static string CurrentZoomSpeedInvaid => "Current zoom speed is invalid";

        internal static string rn => "rn";

        internal static string ro => "ro";

        internal static string rp => "rp";

        internal static string sj => "sj";

        internal static string sk => "sk";

        internal static string sl => "sl";

        internal static string sm => "sm";

        internal static string sn => "sn";

        internal static string so => "so";

        internal static string sp => "sp";

        internal static string sq => "sq";

        internal static string sr => "sr";

        internal static string ss => "ss";

        internal static string st => "st";

        internal static string su => "su";

        internal static string sv => "sv";

        internal static string sw => "sw";

        internal static string sx => "sx";

        internal static string sy => "sy";

        internal static string sz => "sz";

        internal static string ta => "ta";

        internal static string tb => "tb";

        internal static string tc => "tc";
    }
}
