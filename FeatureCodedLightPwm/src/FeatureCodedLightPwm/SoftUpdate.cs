namespace FeatureCodedLightPwm
{
    /// <summary>
    /// Version thresholds and limits of the coded-light PWM device code.
    /// no file gives these limits; each is the full range of its value
    /// (version numbers and thresholds: the lowest version, 0, so no version is kept out).
    /// </summary>
    internal static class SoftUpdate
    {
        /// <summary>Configuration version of the device code; no file gives it, so the lowest.</summary>
        internal static readonly int ConfigVersion = 0;

        internal const int CODED_LIGHT_PWM_ENABLE_DISABLE = 0;
        internal const int CODED_LIGHT_PWM_REFERENCE_VOLTAGE = 0;
        internal const int CODED_LIGHT_PWM_DEFAULT_VALUES = 0;

        /// <summary>"No value": the bottom of each ushort range.</summary>
        internal const int NO_VALUES = 0;

        /// <summary>Value mask with no bit left out (the Parameter's own default mask).</summary>
        internal const ulong NO_VALUES_OPTIMIZATION = ushort.MaxValue;

        internal const int CODED_LIGHT_PWM_DUTY_CYCLE_MAX = ushort.MaxValue;
        internal const int CODED_LIGHT_PWM_LED_CURRENT_MAX = ushort.MaxValue;
        internal const int CODED_LIGHT_PWM_REFERENCE_VOLTAGE_MAX = ushort.MaxValue;

        /// <summary>Rows of one offset table: five, as GetOffsetParams describes.</summary>
        internal enum PwmOffsets
        {
            ParametersCount = 5
        }
    }
}
