namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Region codes that fix settings, compared with the stored region byte.
    /// </summary>
    internal static class FixedRegions
    {
        internal const byte Australia = (byte)RegionSelection.Australia;
    }
}
