namespace FeatureLanralinDualChannel
{
    /// <summary>
    /// Warning texts of the channel validator.
    /// </summary>
    internal static class Strings
    {
        /// <summary>The number of active channels is out of range.</summary>
        internal static string ResourceStringFirst => "The number of active channels is not valid.";

        /// <summary>The sum of the active channel currents is above the maximum.</summary>
        internal static string ResourceStringSecond => "The sum of the channel currents is above the maximum.";

        /// <summary>The sum of the active channel currents is below the minimum.</summary>
        internal static string ResourceStringThird => "The sum of the channel currents is below the minimum.";
    }
}
