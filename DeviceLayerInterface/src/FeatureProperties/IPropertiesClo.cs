namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesClo {
        int? BurninHoursClipInterval { get; set; }
        int? MaxPowerLevel { get; set; }
    }
}
