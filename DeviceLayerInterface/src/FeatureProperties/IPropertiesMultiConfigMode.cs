namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesMultiConfigMode {
        byte? DefaultConfigurationMode { get; set; }
        byte? OneOf207 { get; set; }
        byte? TwoOf207 { get; set; }
        byte? ThreeOf207 { get; set; }
        byte? FourOf207 { get; set; }
        byte? OneOf209TC { get; set; }
        byte? TwoOf209TC { get; set; }
        byte? OneOf209RGBWAF { get; set; }
        byte? OneOf209RGBWAFPlusXY { get; set; }
        byte? OneOf207PlusOneOf209TC { get; set; }
    }
}
