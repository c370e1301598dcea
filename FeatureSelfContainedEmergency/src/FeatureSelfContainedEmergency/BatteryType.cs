namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Battery chemistry of the emergency unit, stored in the view model as a byte.
    /// </summary>
    public enum BatteryType
    {
        Nimh,
        Nmc,
        Lfp
    }
}
