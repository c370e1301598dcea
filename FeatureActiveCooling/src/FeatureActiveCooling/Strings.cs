namespace FeatureActiveCooling
{
    /// <summary>
    /// Readable names and validation texts of the active cooling view model.
    /// </summary>
    internal static class Strings
    {
        /// <summary>Readable name of the beta value.</summary>
        internal static string ResourceText01 => "Beta value";

        /// <summary>The minimum fan level is above the start level.</summary>
        internal static string ResourceText06 => "The minimum fan level must not be above the fan start level.";

        /// <summary>The fan start temperature is above the fan max temperature.</summary>
        internal static string ResourceText07 => "The fan start temperature must not be above the fan max temperature.";

        /// <summary>The start level is above the maximum fan level.</summary>
        internal static string ResourceText08 => "The fan start level must not be above the maximum fan level.";

        /// <summary>Readable name of the resistance value.</summary>
        internal static string ResourceText09 => "Resistance value";
    }
}
