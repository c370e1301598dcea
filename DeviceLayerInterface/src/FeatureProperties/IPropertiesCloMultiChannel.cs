namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesCloMultiChannel {
        int? BurninHoursClipInterval { get; set; }
        int? MaxPowerLevel { get; set; }
        int? MultiChannelMinNumberOfChannels { get; set; }
        int? MultiChannelMaxNumberOfChannels { get; set; }
    }
}
