namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDriverAddressing {
        byte? NrOfDmxPersonalities { get; set; }
    }
}
