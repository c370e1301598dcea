namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDtlUnlock {
        byte? LockStatus { get; set; }
        byte? UnlockCommand { get; set; }
    }
}
