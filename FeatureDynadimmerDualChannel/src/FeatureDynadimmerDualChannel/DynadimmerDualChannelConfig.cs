namespace FeatureDynadimmerDualChannel
{
    /// <summary>
    /// Script ids of the DynadimmerDualChannel feature.
    /// </summary>
    internal static class DynadimmerDualChannelConfig
    {
        // The device layer names this feature's one script by the numbered string entry 24961 of
        // the capability table (004 CapabilityConverter). That table is not part of this source
        // tree and nothing decodes it: like the other numbered tables, the number stands as its value.
        internal const string SCRIPT_WRITE = "24961";
    }
}
