namespace FeatureDynadimmer
{
    /// <summary>
    /// Device limits the Dynadim scripts check before writing.
    /// </summary>
    internal static class FeatureGenericsDeviceParameters
    {
        /// <summary>
        /// The midnight line is written as a signed two-byte value and read back with ToInt16.
        /// </summary>
        public const int DynadimMidnightLineMin = short.MinValue;
        public const int DynadimMidnightLineMax = short.MaxValue;
    }
}
