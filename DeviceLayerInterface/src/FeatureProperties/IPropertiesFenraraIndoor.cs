namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesFenraraIndoor {
        int? MinimumDimLevel { get; set; }
        bool? FenraraEnabled { get; set; }
        bool? HasLedLightEngines { get; set; }
        bool? LightEnginesEnabled { get; set; }
        int? Beta { get; set; }
        int? Resistance { get; set; }
        int? Dimlevel { get; set; }
        int? DimStartStopDelta { get; set; }
        int? Startdim { get; set; }
        int? Stopdim { get; set; }
        int? Shutdown { get; set; }
        bool? Startstopdimhasvalue { get; set; }
        bool? ShutdownTemperatureFenraraConfigurable { get; set; }
        int? NtcSelectedIndex { get; set; }
        bool? Ntc1Selectable { get; set; }
        bool? Ntc2Selectable { get; set; }
        bool? Ntc3Selectable { get; set; }
        bool? Ntc4Selectable { get; set; }
    }
}
