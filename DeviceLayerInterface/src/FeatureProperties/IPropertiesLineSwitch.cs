namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesLineSwitch {
        bool? LineSwitchHasEnabled { get; set; }
        bool? LineSwitchHasLevelTwo { get; set; }
        bool? LineSwitchShowFadeOptions { get; set; }
        bool? LineSwitchShowNote2 { get; set; }
        int? LineSwitchNote1HighVoltageMaxValue { get; set; }
    }
}
