namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesFccRed {
        System.Collections.Generic.List<byte> FccRedTestIdMask { get; set; }
        byte? FccRedWirelessInterfaces { get; set; }
    }
}
