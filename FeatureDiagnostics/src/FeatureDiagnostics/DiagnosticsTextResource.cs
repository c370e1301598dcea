using System.Resources;
using Languages.Resources;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Display names and units of the diagnostics values, in the language the program shows.
    /// </summary>
    public static class DiagnosticsTextResource
    {
        /// <summary>
        /// The texts of MultiOneDiagnosticsStrings.resx, which ships in LanguagesResources.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager("Languages.Resources.MultiOneDiagnosticsStrings", typeof(MultiOneStrings).Assembly);

        public static string DriverLightReductionActive => Texts.GetString(nameof(DriverLightReductionActive));

        public static string DriverTemperature => Texts.GetString(nameof(DriverTemperature));

        public static string HistoryFaultCode => Texts.GetString(nameof(HistoryFaultCode));

        public static string LampEmergencyTime => Texts.GetString(nameof(LampEmergencyTime));

        public static string LampOnCyclesCount => Texts.GetString(nameof(LampOnCyclesCount));

        public static string LampOnTime => Texts.GetString(nameof(LampOnTime));

        public static string LampTotalOperationTime => Texts.GetString(nameof(LampTotalOperationTime));

        public static string LampVoltageHistogram => Texts.GetString(nameof(LampVoltageHistogram));

        public static string LastDurationTestTime => Texts.GetString(nameof(LastDurationTestTime));

        public static string LedModuleCurrent => Texts.GetString(nameof(LedModuleCurrent));

        public static string LedModuleCurrentHistogram => Texts.GetString(nameof(LedModuleCurrentHistogram));

        public static string LedModuleDimLevel => Texts.GetString(nameof(LedModuleDimLevel));

        public static string LedModuleTemperature => Texts.GetString(nameof(LedModuleTemperature));

        public static string LedModuleVoltage => Texts.GetString(nameof(LedModuleVoltage));

        public static string LightSourceCurrent => Texts.GetString(nameof(LightSourceCurrent));

        public static string LightSourceOnTime => Texts.GetString(nameof(LightSourceOnTime));

        public static string LightSourceOnTimeResettable => Texts.GetString(nameof(LightSourceOnTimeResettable));

        public static string LightSourceOpenCircuit => Texts.GetString(nameof(LightSourceOpenCircuit));

        public static string LightSourceOpenCircuitCounter => Texts.GetString(nameof(LightSourceOpenCircuitCounter));

        public static string LightSourceOverallFailureCondition => Texts.GetString(nameof(LightSourceOverallFailureCondition));

        public static string LightSourceOverallFailureConditionCounter => Texts.GetString(nameof(LightSourceOverallFailureConditionCounter));

        public static string LightSourceShortCircuit => Texts.GetString(nameof(LightSourceShortCircuit));

        public static string LightSourceShortCircuitCounter => Texts.GetString(nameof(LightSourceShortCircuitCounter));

        public static string LightSourceStartCounter => Texts.GetString(nameof(LightSourceStartCounter));

        public static string LightSourceStartCounterResettable => Texts.GetString(nameof(LightSourceStartCounterResettable));

        public static string LightSourceTemperature => Texts.GetString(nameof(LightSourceTemperature));

        public static string LightSourceThermalDeRating => Texts.GetString(nameof(LightSourceThermalDeRating));

        public static string LightSourceThermalDeRatingCounter => Texts.GetString(nameof(LightSourceThermalDeRatingCounter));

        public static string LightSourceThermalShutdown => Texts.GetString(nameof(LightSourceThermalShutdown));

        public static string LightSourceThermalShutdownCounter => Texts.GetString(nameof(LightSourceThermalShutdownCounter));

        public static string LightSourceVoltage => Texts.GetString(nameof(LightSourceVoltage));

        public static string MainsOvervoltageCount => Texts.GetString(nameof(MainsOvervoltageCount));

        public static string MainsTooHigh => Texts.GetString(nameof(MainsTooHigh));

        public static string MainsTooLow => Texts.GetString(nameof(MainsTooLow));

        public static string MainsVoltageHistogram => Texts.GetString(nameof(MainsVoltageHistogram));

        public static string MaximumRecordedDriverTemperature => Texts.GetString(nameof(MaximumRecordedDriverTemperature));

        public static string MaximumRecordedLedModuleTemperature => Texts.GetString(nameof(MaximumRecordedLedModuleTemperature));

        public static string MinimumRecordedDriverTemperature => Texts.GetString(nameof(MinimumRecordedDriverTemperature));

        public static string MinimumRecordedLedModuleTemperature => Texts.GetString(nameof(MinimumRecordedLedModuleTemperature));

        public static string ModuleLightReductionActive => Texts.GetString(nameof(ModuleLightReductionActive));

        public static string ModuleNtcMissing => Texts.GetString(nameof(ModuleNtcMissing));

        public static string ModuleOnTime => Texts.GetString(nameof(ModuleOnTime));

        public static string ModuleTemperatureTooHigh => Texts.GetString(nameof(ModuleTemperatureTooHigh));

        public static string OpenCircuit => Texts.GetString(nameof(OpenCircuit));

        public static string PanMotorMoveCount => Texts.GetString(nameof(PanMotorMoveCount));

        public static string PanMotorOnTime => Texts.GetString(nameof(PanMotorOnTime));

        public static string ShortCircuit => Texts.GetString(nameof(ShortCircuit));

        public static string StartFadeUpActive => Texts.GetString(nameof(StartFadeUpActive));

        public static string StartupDriverTemperatureHistogram => Texts.GetString(nameof(StartupDriverTemperatureHistogram));

        public static string SteadyStateDriverTemperatureHistogram => Texts.GetString(nameof(SteadyStateDriverTemperatureHistogram));

        public static string SteadyStateLedModuleTemperatureHistogram => Texts.GetString(nameof(SteadyStateLedModuleTemperatureHistogram));

        public static string SystemOnTime => Texts.GetString(nameof(SystemOnTime));

        public static string SystemStarts => Texts.GetString(nameof(SystemStarts));

        public static string TiltMotorMoveCount => Texts.GetString(nameof(TiltMotorMoveCount));

        public static string TiltMotorOnTime => Texts.GetString(nameof(TiltMotorOnTime));

        public static string TimeSinceLastDurationTest => Texts.GetString(nameof(TimeSinceLastDurationTest));

        public static string TotalNumberOfDischargeCycles => Texts.GetString(nameof(TotalNumberOfDischargeCycles));

        public static string ZoomMotorMoveCount => Texts.GetString(nameof(ZoomMotorMoveCount));

        public static string ZoomMotorOnTime => Texts.GetString(nameof(ZoomMotorOnTime));

        public static class Unit
        {
            public static string Amperes => Texts.GetString(nameof(Amperes));

            public static string Days => Texts.GetString(nameof(Days));

            public static string DegreesCelsius => Texts.GetString(nameof(DegreesCelsius));

            public static string Hours => Texts.GetString(nameof(Hours));

            public static string MilliAmps => Texts.GetString(nameof(MilliAmps));

            public static string Minutes => Texts.GetString(nameof(Minutes));

            public static string Percent => Texts.GetString(nameof(Percent));

            public static string Seconds => Texts.GetString(nameof(Seconds));

            public static string Time => Texts.GetString(nameof(Time));

            public static string Volts => Texts.GetString(nameof(Volts));
        }
    }
}
