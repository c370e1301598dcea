namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesLanralinPwm {
        int? LanralinPwmNumberOfPoints { get; set; }
        int? LanralinPwmCurrentPoint1 { get; set; }
        int? LanralinPwmCurrentPoint2 { get; set; }
        int? LanralinPwmCurrentPoint3 { get; set; }
        int? LanralinPwmCurrentPoint4 { get; set; }
        int? LanralinPwmPulseWidthPoint1 { get; set; }
        int? LanralinPwmPulseWidthPoint2 { get; set; }
        int? LanralinPwmPulseWidthPoint3 { get; set; }
        int? LanralinPwmPulseWidthPoint4 { get; set; }
    }
}
