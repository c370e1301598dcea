namespace MultiOne
{
    /// <summary>
    /// How a DALI discovery finds devices (Preferences.ScanMethod).
    /// </summary>
    public enum ScanMethod
    {
        ByShortAddress,
        ByRandomAddress
    }
}
