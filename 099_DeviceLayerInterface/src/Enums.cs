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
    /// Which loaded memory bank layout is in use; Default is the preferred and Custom the custom
    /// one.
    /// </summary>
    public enum MemoryLayoutSwitch {
        PreferredLayout,
        CustomLayout,
        Default = PreferredLayout,
        Custom = CustomLayout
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
