namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesNtcOnLedSet {
        int? LedSetMinResistorValue { get; set; }
        int? LedSetMaxResistorValue { get; set; }
        int? DimStartStopDelta { get; set; }
        bool? ShutdownTemperatureFenraraConfigurable { get; set; }
        bool? ShowLanralinWarningOnNtcOnLedSetTab { get; set; }
    }
}
