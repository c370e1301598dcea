namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesStartFadeUpTime {
        int? MinimumAstValue { get; set; }
        int? MaximumAstValue { get; set; }
        ushort? AstUnit { get; set; }
    }
}
