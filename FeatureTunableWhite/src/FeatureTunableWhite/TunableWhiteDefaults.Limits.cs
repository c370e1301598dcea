namespace FeatureTunableWhite
{
    /// <summary>
    /// Limits, defaults and option values of tunable white without DALI 209 and of its validator.
    /// </summary>
    public static partial class TunableWhiteDefaults
    {
        // no file gives these limits; each is the full range of its value
        public const byte Minimum = 0;
        public const ushort NominalMaximumLm = ushort.MaxValue;
        public const int PhysicalLedXMinimum = ushort.MinValue;
        public const int PhysicalLedXMax = ushort.MaxValue;
        public const int PhysicalLedY = ushort.MinValue;
        public const int MinimumCorrelatedColorTemperature = 0;
        public const int LedAbsoluteMaxCorrelatedColorTemperature = int.MaxValue;
        public const int PhysicalMinimumCorrelatedColorTemperature_Damped = 0;
        public const int FlexTuneProperties_Limits_MinColorTemperature = 0;
        public const int PhysicalMaximumCorrelatedColorTemperature = int.MaxValue;
        public const int PhysicalCoolTc = 0;
        public const int PhysicalWarmTc = 0;
        public const int MinimumNominalLm = 0;
        public const int LedAbsoluteMaxNominalLm = int.MaxValue;
        public const int MinimumNominalCurrent = 0;
        public const int LedAbsoluteMaxPhysicalCurrent = int.MaxValue;
        public const short MinimumTcOffset = short.MinValue;
        public const short MaximumTcOffset = short.MaxValue;
        public const int TcSequencerWarmFmDefault = 0;
        public const int TcPatternWarmFmDefault = 0;
        public const int TcFmHighCoolTemp = int.MaxValue;
        public const int TcSequencerCoolFmDefault = int.MaxValue;
        public const int TcPatternCoolFmDefault = int.MaxValue;

        /// <summary>
        /// Limits of the cool and warm LANRALIN values.
        /// </summary>
        public static class CoolWarmStatus
        {
            public const ushort CctDefaultMinimumLanralin = ushort.MinValue;
            public const ushort AbsoluteMaximum = ushort.MaxValue;
        }

        /// <summary>
        /// The duty cycle table: one row per value of the power plot.
        /// </summary>
        public static class DutyCycles
        {
            public const int Length = NUM_DUTY_CYCLES;
        }

        /// <summary>
        /// Ways the LED string is configured; Xy and ColorTemperature match CONFIGURATION_BY_XY and CONFIGURATION_BY_TC.
        /// </summary>
        public enum ConfigurationMethod
        {
            Xy,
            ColorTemperature,
            FlexTune
        }

        /// <summary>
        /// Light output over Tc modes.
        /// </summary>
        public enum LightOutputOverTc
        {
            AverageLight,
            Experimental
        }

        /// <summary>
        /// FlexTune properties, from the first (XMajor) to all.
        /// </summary>
        public static class FlexTuneProperties
        {
            public const int XMajor = 0;
            public const int Experiemental = 1;
            public const int All = 2;
        }
    }
}
