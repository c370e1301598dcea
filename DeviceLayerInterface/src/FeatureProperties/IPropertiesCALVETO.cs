namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesCALVETO {
        int? CALVETOMinPower { get; set; }
        int? CALVETOMaxPower { get; set; }
        int? CALVETODefaultValue { get; set; }
    }
}
