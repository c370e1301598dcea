namespace FeatureCct
{
    /// <summary>
    /// The CCT mode a device reports: Default offers a list of values (DeviceLayerInterface's List),
    /// TotalCct a free value (its Flex).
    /// </summary>
    public enum CctMode
    {
        Default,
        TotalCct
    }
}
