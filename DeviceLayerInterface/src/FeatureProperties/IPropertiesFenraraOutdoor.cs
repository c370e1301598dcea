namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesFenraraOutdoor {
        bool? FenraraEnabled { get; set; }
        bool? HasLedLightEngines { get; set; }
    }
}
