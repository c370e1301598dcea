namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDiagnostics {
        int? DiagnosticsBinSetNumber { get; set; }
        int? DiagnosticsMaximumNominalCurrent { get; set; }
        int? MainsNominalHighVoltage { get; set; }
        int? MainsNominalLowVoltage { get; set; }
        int? MainsPerformanceHighVoltage { get; set; }
        int? MainsPerformanceLowVoltage { get; set; }
        int? MainsStartingVoltage { get; set; }
        int? MaxLedVoltage { get; set; }
        int? NtcBeta { get; set; }
        int? NtcResistance { get; set; }
    }
}
