namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesSrBridgeLoadSpecification {
        bool? SrbHasEnabled { get; set; }
        bool? SrbEnabledFeatures { get; set; }
        int? SrbMaxPowerLimit { get; set; }
        bool? MinLampDetectionDimLevelEnabled { get; set; }
    }
}
