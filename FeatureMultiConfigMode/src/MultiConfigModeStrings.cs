namespace FeatureMultiConfigMode
{
    /// <summary>
    /// Readable names of the multi-configuration mode parameters.
    /// </summary>
    internal static class Strings
    {
        /// <summary>Readable name of the configuration mode.</summary>
        internal static string Config_Three => "Configuration mode";

        /// <summary>Readable name of the per-mode parameters.</summary>
        internal static string OneOf207 => "One of 207";
    }
}
