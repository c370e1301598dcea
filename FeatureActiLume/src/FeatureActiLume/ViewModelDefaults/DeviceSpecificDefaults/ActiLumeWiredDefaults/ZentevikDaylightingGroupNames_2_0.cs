namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Named daylighting keys of the wired Zentevik 2.0 defaults. They are used as dictionary keys
    /// beside the numeric keys 0..18 and 33..39, so they start above those and do not repeat them.
    /// </summary>
    public enum ZentevikDaylightingGroupNames_2_0
    {
        MAIN_CONTROLLER = 41,
        SELECTEDBASE,
        COMMUNICATION_TIMEOUT,
        AUXINPUT1,
        AUXINPUT2,
        PHOTOCELL1,
        PHOTOCELL2,
        PHOTOCELL3,
        PHOTOCELL4,
        A1,
        A2,
        A3,
        AG,
        B1,
        B2,
        B3,
        BG
    }
}
