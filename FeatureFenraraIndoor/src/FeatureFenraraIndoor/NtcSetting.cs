namespace FeatureFenraraIndoor
{
    /// <summary>
    /// The NTC setting a FENRARA indoor driver holds. No file gives the member values, so they
    /// count from 0; Unknown and Invalid are what a read gives when no single setting is selected.
    /// </summary>
    public enum NtcSetting
    {
        Invalid,
        Unknown,
        LedLightEnignes,
        Ntc1,
        Ntc2,
        Ntc3,
        Ntc4,
        Custom
    }
}
