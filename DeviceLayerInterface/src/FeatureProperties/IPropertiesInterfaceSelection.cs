namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesInterfaceSelection {
        System.Collections.Generic.List<string> AvailableInterfaces { get; set; }
        int? MinimumDimLevel { get; set; }
        bool SupportsAmpDim { get; set; }
        bool SupportsLineSwitch { get; set; }
        bool SupportsMinDimLevel { get; set; }
    }
}
