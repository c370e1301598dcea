/// <summary>
/// Memory banks the Dali102DC channel settings address.
/// </summary>
internal enum MemoryBank : ushort
{
    /// <summary>
    /// The feature bank holding both channel blocks (FEATURE_MB, 0xC108, in Dali102DcChannelSettings).
    /// </summary>
    UIFeature32 = 0xC108
}
