namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDriverTemperatureProtection {
        int? MinimumDimLevel { get; set; }
        int? MaxStartDim { get; set; }
        int? MaxStopDim { get; set; }
        int? MaxShutDown { get; set; }
        int? TMaxStart { get; set; }
        int? TMaxStop { get; set; }
        int? TMaxShutdown { get; set; }
        bool? HideEnable { get; set; }
        bool? DtlHideStopDim { get; set; }
        bool? DtlHideShutdown { get; set; }
    }
}
