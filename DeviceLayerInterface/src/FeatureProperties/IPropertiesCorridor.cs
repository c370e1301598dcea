namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesCorridor {
        bool? CorridorEnabled { get; set; }
        int? CorridorTimeFadeDelay { get; set; }
    }
}
