using Languages.Resources;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Display names and units of the diagnostics values, in the language the program shows.
    /// </summary>
    public static class DiagnosticsTextResource
    {
        public static string DriverLightReductionActive => MultiOneDiagnosticsStrings.DriverLightReductionActive;

        public static string DriverTemperature => MultiOneDiagnosticsStrings.DriverTemperature;

        public static string HistoryFaultCode => MultiOneDiagnosticsStrings.HistoryFaultCode;

        public static string LampEmergencyTime => MultiOneDiagnosticsStrings.LampEmergencyTime;

        public static string LampOnCyclesCount => MultiOneDiagnosticsStrings.LampOnCyclesCount;

        public static string LampOnTime => MultiOneDiagnosticsStrings.LampOnTime;

        public static string LampTotalOperationTime => MultiOneDiagnosticsStrings.LampTotalOperationTime;

        public static string LampVoltageHistogram => MultiOneDiagnosticsStrings.LampVoltageHistogram;

        public static string LastDurationTestTime => MultiOneDiagnosticsStrings.LastDurationTestTime;

        public static string LedModuleCurrent => MultiOneDiagnosticsStrings.LedModuleCurrent;

        public static string LedModuleCurrentHistogram => MultiOneDiagnosticsStrings.LedModuleCurrentHistogram;

        public static string LedModuleDimLevel => MultiOneDiagnosticsStrings.LedModuleDimLevel;

        public static string LedModuleTemperature => MultiOneDiagnosticsStrings.LedModuleTemperature;

        public static string LedModuleVoltage => MultiOneDiagnosticsStrings.LedModuleVoltage;

        public static string LightSourceCurrent => MultiOneDiagnosticsStrings.LightSourceCurrent;

        public static string LightSourceOnTime => MultiOneDiagnosticsStrings.LightSourceOnTime;

        public static string LightSourceOnTimeResettable => MultiOneDiagnosticsStrings.LightSourceOnTimeResettable;

        public static string LightSourceOpenCircuit => MultiOneDiagnosticsStrings.LightSourceOpenCircuit;

        public static string LightSourceOpenCircuitCounter => MultiOneDiagnosticsStrings.LightSourceOpenCircuitCounter;

        public static string LightSourceOverallFailureCondition => MultiOneDiagnosticsStrings.LightSourceOverallFailureCondition;

        public static string LightSourceOverallFailureConditionCounter => MultiOneDiagnosticsStrings.LightSourceOverallFailureConditionCounter;

        public static string LightSourceShortCircuit => MultiOneDiagnosticsStrings.LightSourceShortCircuit;

        public static string LightSourceShortCircuitCounter => MultiOneDiagnosticsStrings.LightSourceShortCircuitCounter;

        public static string LightSourceStartCounter => MultiOneDiagnosticsStrings.LightSourceStartCounter;

        public static string LightSourceStartCounterResettable => MultiOneDiagnosticsStrings.LightSourceStartCounterResettable;

        public static string LightSourceTemperature => MultiOneDiagnosticsStrings.LightSourceTemperature;

        public static string LightSourceThermalDeRating => MultiOneDiagnosticsStrings.LightSourceThermalDeRating;

        public static string LightSourceThermalDeRatingCounter => MultiOneDiagnosticsStrings.LightSourceThermalDeRatingCounter;

        public static string LightSourceThermalShutdown => MultiOneDiagnosticsStrings.LightSourceThermalShutdown;

        public static string LightSourceThermalShutdownCounter => MultiOneDiagnosticsStrings.LightSourceThermalShutdownCounter;

        public static string LightSourceVoltage => MultiOneDiagnosticsStrings.LightSourceVoltage;

        public static string MainsOvervoltageCount => MultiOneDiagnosticsStrings.MainsOvervoltageCount;

        public static string MainsTooHigh => MultiOneDiagnosticsStrings.MainsTooHigh;

        public static string MainsTooLow => MultiOneDiagnosticsStrings.MainsTooLow;

        public static string MainsVoltageHistogram => MultiOneDiagnosticsStrings.MainsVoltageHistogram;

        public static string MaximumRecordedDriverTemperature => MultiOneDiagnosticsStrings.MaximumRecordedDriverTemperature;

        public static string MaximumRecordedLedModuleTemperature => MultiOneDiagnosticsStrings.MaximumRecordedLedModuleTemperature;

        public static string MinimumRecordedDriverTemperature => MultiOneDiagnosticsStrings.MinimumRecordedDriverTemperature;

        public static string MinimumRecordedLedModuleTemperature => MultiOneDiagnosticsStrings.MinimumRecordedLedModuleTemperature;

        public static string ModuleLightReductionActive => MultiOneDiagnosticsStrings.ModuleLightReductionActive;

        public static string ModuleNtcMissing => MultiOneDiagnosticsStrings.ModuleNtcMissing;

        public static string ModuleOnTime => MultiOneDiagnosticsStrings.ModuleOnTime;

        public static string ModuleTemperatureTooHigh => MultiOneDiagnosticsStrings.ModuleTemperatureTooHigh;

        public static string OpenCircuit => MultiOneDiagnosticsStrings.OpenCircuit;

        public static string PanMotorMoveCount => MultiOneDiagnosticsStrings.PanMotorMoveCount;

        public static string PanMotorOnTime => MultiOneDiagnosticsStrings.PanMotorOnTime;

        public static string ShortCircuit => MultiOneDiagnosticsStrings.ShortCircuit;

        public static string StartFadeUpActive => MultiOneDiagnosticsStrings.StartFadeUpActive;

        public static string StartupDriverTemperatureHistogram => MultiOneDiagnosticsStrings.StartupDriverTemperatureHistogram;

        public static string SteadyStateDriverTemperatureHistogram => MultiOneDiagnosticsStrings.SteadyStateDriverTemperatureHistogram;

        public static string SteadyStateLedModuleTemperatureHistogram => MultiOneDiagnosticsStrings.SteadyStateLedModuleTemperatureHistogram;

        public static string SystemOnTime => MultiOneDiagnosticsStrings.SystemOnTime;

        public static string SystemStarts => MultiOneDiagnosticsStrings.SystemStarts;

        public static string TiltMotorMoveCount => MultiOneDiagnosticsStrings.TiltMotorMoveCount;

        public static string TiltMotorOnTime => MultiOneDiagnosticsStrings.TiltMotorOnTime;

        public static string TimeSinceLastDurationTest => MultiOneDiagnosticsStrings.TimeSinceLastDurationTest;

        public static string TotalNumberOfDischargeCycles => MultiOneDiagnosticsStrings.TotalNumberOfDischargeCycles;

        public static string ZoomMotorMoveCount => MultiOneDiagnosticsStrings.ZoomMotorMoveCount;

        public static string ZoomMotorOnTime => MultiOneDiagnosticsStrings.ZoomMotorOnTime;

        public static class Unit
        {
            public static string Amperes => MultiOneDiagnosticsStrings.Amperes;

            public static string Days => MultiOneDiagnosticsStrings.Days;

            public static string DegreesCelsius => MultiOneDiagnosticsStrings.DegreesCelsius;

            public static string Hours => MultiOneDiagnosticsStrings.Hours;

            public static string MilliAmps => MultiOneDiagnosticsStrings.MilliAmps;

            public static string Minutes => MultiOneDiagnosticsStrings.Minutes;

            public static string Percent => MultiOneDiagnosticsStrings.Percent;

            public static string Time => MultiOneDiagnosticsStrings.Time;

            public static string Volts => MultiOneDiagnosticsStrings.Volts;
        }
    }
}
