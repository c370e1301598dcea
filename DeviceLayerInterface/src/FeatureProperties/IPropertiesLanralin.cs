namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesLanralin {
        int? LanralinMinCurrent { get; set; }
        int? LanralinMaxCurrent { get; set; }
        int? LanralinDefaultValue { get; set; }
        LanralinEnablingMode? LanralinEnablingMode { get; set; }
        LanralinDefaultMode? LanralinDefaultMode { get; set; }
        bool? ShowNtcOnLedSetWarningOnLanralinTab { get; set; }
    }
}
