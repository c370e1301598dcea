namespace DeviceLayerInterface {
    /// <summary>
    /// What a device model reports about itself. A null value means the device does not report
    /// it. The feature specific values are in the IProperties interfaces of FeatureProperties.
    /// </summary>
    public interface IDeviceProperties {
        bool AccessLevelRequired { get; set; }
        bool SupportsWriteProtectionError { get; set; }
        bool? SupportsOemReadoutProtection { get; set; }
        bool? SupportsZentevikTraceability { get; set; }
        bool? FirmwareUpdateUsingUuFileEnabled { get; set; }
        bool? AutoResetEnergyConsumedEnabled { get; set; }
        StoreSubmbToNvram? StoreSubmbToNvram { get; set; }
        int? BriretecValueMin { get; set; }
        int? BriretecValueMax { get; set; }
        int? MinimumDimLevel { get; set; }
        int? MaxLedVoltage { get; set; }
        int? BurninHoursClipInterval { get; set; }
        int? MaxPowerLevel { get; set; }
        int? DimStartStopDelta { get; set; }
        bool? HasLedLightEngines { get; set; }
        bool? ShutdownTemperatureFenraraConfigurable { get; set; }
        int? LanralinMinCurrent { get; set; }
        int? LanralinMaxCurrent { get; set; }
        LanralinEnablingMode? LanralinEnablingMode { get; set; }
        LanralinDefaultMode? LanralinDefaultMode { get; set; }
        bool? LineSwitchHasEnabled { get; set; }
        bool? LineSwitchShowNote2 { get; set; }
        int? LineSwitchNote1HighVoltageMaxValue { get; set; }
        int? MinimumAstValue { get; set; }
        int? MaximumAstValue { get; set; }
        int? MinDimLvl1To10VMin { get; set; }
        int? MinDimLvl1To10VMax { get; set; }
        bool? ShowOverride { get; set; }
        DynadimTimeBased? ShowTimeBased { get; set; }
        DynadimTwBased? ShowTwBased { get; set; }
    }
}
