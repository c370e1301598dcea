namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDali102 {
        int? MinimumDimLevel { get; set; }
    }
}
