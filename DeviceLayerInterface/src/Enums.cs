namespace DeviceLayerInterface {
    public enum DeviceInitStatus {
        Initializing,
        Ready
    }

    /// <summary>
    /// Where the preferred memory bank layout was loaded from.
    /// </summary>
    public enum MbFileSource {
        Default,
        Internal,
        Database,
        SqLite
    }

    /// <summary>
    /// Which loaded memory bank layout is in use; Default and ApplicationMemBankSwitch are the
    /// preferred (the device's application layout), Custom and FirmwareMemBankSwitch the custom one.
    /// </summary>
    public enum MemoryLayoutSwitch {
        PreferredLayout,
        CustomLayout,
        Default = PreferredLayout,
        Custom = CustomLayout,
        ApplicationMemBankSwitch = PreferredLayout,
        FirmwareMemBankSwitch = CustomLayout
    }

    /// <summary>
    /// How a device stores its sub memory banks in non-volatile memory.
    /// </summary>
    public enum StoreSubmbToNvram {
        StoreToEeprom,
        NvramCommand
    }

    public enum DynadimTimeBased {
        None,
        Single,
        Dual,
        DailyRhythm,
        TimeBased
    }

    /// <summary>
    /// Whether the Dynadimmer scenes also set a colour temperature; None is Disable and TwBased
    /// is Tw.
    /// </summary>
    public enum DynadimTwBased {
        Disable,
        Tw,
        None = Disable,
        TwBased = Tw
    }

    /// <summary>
    /// Whether the Dynadimmer has the extended fade time; the EXTENDED_FADE_TIME names are the
    /// same two values.
    /// </summary>
    public enum DynadimExtendedFadeTime {
        Disable,
        One,
        EXTENDED_FADE_TIME_NOT_AVAILABLE = Disable,
        EXTENDED_FADE_TIME_EXTENDED = One
    }

    /// <summary>
    /// Highest scene dim level, in percent, of a dual-channel Dynadimmer.
    /// </summary>
    public enum DynadimDimLevel {
        MAX_DIM_LEVEL_PERCENT_DUAL_CHANNEL = 100
    }

    /// <summary>
    /// Highest scene fade time without the extended fade time, as the single-channel Dynadimmer
    /// scene allows it.
    /// </summary>
    public enum DynadimFadeTime {
        MAX_FADE_TIME = 100
    }

    /// <summary>
    /// Highest scene fade time with the extended fade time, as the single-channel Dynadimmer
    /// scene allows it.
    /// </summary>
    public enum DynadimFadeTimeEx {
        MAX_FADE_TIME_EX = 90
    }

    public enum LanralinEnablingMode {
        Disabled,
        Enabled,
        EnabledWithDmx
    }

    public enum LanralinDefaultMode {
        Off,
        OnDali,
        Ntc
    }

    public enum EmergencyLevelUnit {
        Percentage,
        ArcPower
    }
}
