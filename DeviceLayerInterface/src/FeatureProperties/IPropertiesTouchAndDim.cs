namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesTouchAndDim {
        bool? TouchDimEnabled { get; set; }
    }
}
