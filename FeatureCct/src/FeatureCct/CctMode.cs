namespace FeatureCct
{
    /// <summary>
    /// The CCT mode a device reports: Default offers a list of values (DeviceLayerInterface's List),
    /// TotalCct a free value (its Flex). Simple and DimmingSimple are the modes 093's CctView maps
    /// to its control.
    /// </summary>
    public enum CctMode
    {
        Default,
        TotalCct,
        Simple,
        DimmingSimple
    }
}
